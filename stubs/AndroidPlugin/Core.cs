// Stand-in for the Android device plug-in: the device kind comes from the environment variable
// ANDROID_DEVICE (googletv or lexibox).
using System;

namespace AndroidPlugin
{
	public static class Core
	{
		public static bool IsGoogleTV() { return Environment.GetEnvironmentVariable("ANDROID_DEVICE") == "googletv"; }
		public static bool IsLexibox() { return Environment.GetEnvironmentVariable("ANDROID_DEVICE") == "lexibox"; }
	}
}
