/// <summary>
/// Base for the targets of UIButtonClick; OnButtonClick does nothing until a subclass overrides it.
/// </summary>
public class UIButtonClickReceiver : UnityEngine.MonoBehaviour
{
     
    public virtual void OnButtonClick (UIButtonClick sender)
    {
    }
}
