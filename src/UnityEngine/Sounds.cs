/*
 * Holds the game's sound effects as static Sound objects, each built with its resource name when
 * the class is first used. No AudioSource exists until a field's Play is called, so only sounds
 * that are actually played create a scene object.
 */
namespace UnityEngine
{
	/// <summary>
	/// One Sound per field means every caller of a field shares its AudioSource: isPlaying and Stop
	/// act on whichever call played it last.
	/// </summary>
	public class Sounds
	{
		/// <summary>
		/// Each field is named after the sound resource it plays.
		/// </summary>
		public static readonly Sound snd_fireman_jetpack_use = new Sound("snd_fireman_jetpack_use");
		public static readonly Sound snd_fireman_jetpack_end = new Sound("snd_fireman_jetpack_end");
		public static readonly Sound snd_fireman_shoot_loop = new Sound("snd_fireman_shoot_loop");
		public static readonly Sound snd_fireman_shoot_end = new Sound("snd_fireman_shoot_end");
		public static readonly Sound snd_fireman_jump = new Sound("snd_fireman_jump");
		public static readonly Sound snd_fireman_loss_life = new Sound("snd_fireman_loss_life");
		public static readonly Sound snd_fireman_dead = new Sound("snd_fireman_dead");
		public static readonly Sound snd_ig_teleport = new Sound("snd_ig_teleport");
		public static readonly Sound snd_ui_select = new Sound("snd_ui_select");
		/// <summary>
		/// Mobs 1 and 5 have no detect sound here; mob 5 has a shoot sound instead.
		/// </summary>
		public static readonly Sound snd_mob1_kill = new Sound("snd_mob1_kill");
		public static readonly Sound snd_mob2_detect = new Sound("snd_mob2_detect");
		public static readonly Sound snd_mob2_kill = new Sound("snd_mob2_kill");
		public static readonly Sound snd_mob3_detect = new Sound("snd_mob3_detect");
		public static readonly Sound snd_mob3_kill = new Sound("snd_mob3_kill");
		public static readonly Sound snd_mob4_detect = new Sound("snd_mob4_detect");
		public static readonly Sound snd_mob4_kill = new Sound("snd_mob4_kill");
		public static readonly Sound snd_mob5_shoot = new Sound("snd_mob5_shoot");
		public static readonly Sound snd_mob5_kill = new Sound("snd_mob5_kill");
		public static readonly Sound snd_mob6_detect = new Sound("snd_mob6_detect");
		public static readonly Sound snd_mob6_kill = new Sound("snd_mob6_kill");
	}
}
