/// <summary>
/// Plays the UI select sound on every click, then forwards the click to ClickReceiver when one is
/// assigned.
/// </summary>
public class UIButtonClick : UnityEngine.MonoBehaviour
{
     
    public UIButtonClickReceiver ClickReceiver = null; 

    public void OnClick()
    {
        UnityEngine.Sounds.snd_ui_select.Play();
        if (ClickReceiver != null)
        {
            ClickReceiver.OnButtonClick(this);
        }
    }

}
