/*
 * Extends NGUI's UIButtonKeys for arrow and Tab navigation. When a neighbor is inactive, selection
 * falls back to a backup or stays put, and a neighbor flagged backToLast is rewired to point back
 * at the button just left. Awake removes the component unless AndroidPlugin.Core.IsGoogleTV or
 * IsLexibox returns true, and Start and OnEnable set the hover look. OnPress fills a static flag
 * that blocks navigation on every instance while any button is held, and scroll view buttons turn
 * up and down into 140-unit panel moves.
 */
using UnityEngine;

/// <summary>
/// Attaching this script to an object will make it selectable via keyboard input. Keys are rebindable.
/// </summary>

[AddComponentMenu("NGUI/Interaction/Button Keys")]
[RequireComponent(typeof(Collider))]
public class UIButtonKeysExt : UIButtonKeys 
{
	public bool isMenu;

    public bool backToLast;
    public UIButtonKeysExt last;

    public bool isScrollView;

    public UIButtonKeysExt selectOnLeftBackup;
    public UIButtonKeysExt selectOnRightBackup;

    public UIButtonKeysExt selectOnDownBackup;
    public UIButtonKeysExt selectOnUpBackup;

    public UIButtonKeysExt selectOnDisable;

    public bool release;

    /// <summary>
    /// This flag is static, so a press on any button suspends OnKey for all of them until OnPress
    /// reports the release.
    /// </summary>
    public static bool isPressed = false; 

	void Awake ()
    {
        if(!(AndroidPlugin.Core.IsGoogleTV() || AndroidPlugin.Core.IsLexibox()))
        {
            // Removing only this component keeps the object and its Collider, so other devices use
            // whatever else remains on it.
            Destroy(this); 
        }
	}

	void Start ()
    {
        enabled = true; 

        // A startsSelected button takes the selection only when the current one is inactive, yet
        // it is shown hovered either way.
        if (startsSelected)
        {
            if (!NGUITools.GetActive(UICamera.selectedObject))
            {
                UICamera.selectedObject = gameObject;
                UICamera.Notify(gameObject, "OnHover", true);
            }
            else
            {
                UICamera.Notify(gameObject, "OnHover", true);
            }
        }
        else
        {
            UICamera.Notify(gameObject, "OnHover", false);
        }
    }

    /// <summary>
    /// Repeats Start, so a button that is enabled again later gets the same selection and hover
    /// state.
    /// </summary>
    void OnEnable()
    {
        enabled = true; 

        if (startsSelected)
        {
            if (!NGUITools.GetActive(UICamera.selectedObject))
            {
                UICamera.selectedObject = gameObject;
                UICamera.Notify(gameObject, "OnHover", true); 
            }
            else
            {
                UICamera.Notify(gameObject, "OnHover", true);
            }
        }
        else
        {
            UICamera.Notify(gameObject, "OnHover", false);
        }
    }

    private void OnKey (KeyCode key)
    {
        if (isPressed)
            return; 

        if (enabled && NGUITools.GetActive(gameObject))
        {
            switch (key)
            {
                case KeyCode.LeftArrow:

                    if (selectOnLeft != null)
                    {
                        // Selects the neighbor first, then, when it is inactive, replaces it with
                        // an active backup or, failing that, with this button.
                        UICamera.selectedObject = selectOnLeft.gameObject;

                        if (!selectOnLeft.gameObject.activeSelf)
                        {
                            if (selectOnLeftBackup != null)
                            {
                                if (selectOnLeftBackup.gameObject.activeSelf)
                                {
                                    UICamera.selectedObject = selectOnLeftBackup.gameObject;
                                }
                                else
                                {
                                    UICamera.selectedObject = gameObject;
                                }
                            }
                            else
                            {
                                UICamera.selectedObject = gameObject;
                            }
                        }

                        // With backToLast, the neighbor's selectOnRight is rewritten to this
                        // button, so pressing right returns to where the user came from. For
                        // example, going left from B to menu A makes A's right link point to B.
                        if (selectOnLeft.gameObject.GetComponent<UIButtonKeysExt>().backToLast)
                        {
                            selectOnLeft.gameObject.GetComponent<UIButtonKeysExt>().selectOnRight = gameObject.GetComponent<UIButtonKeysExt>();
                        }
                    }

                    break;

                case KeyCode.RightArrow:

                    if (selectOnRight != null)
                    {
                        UICamera.selectedObject = selectOnRight.gameObject;

                        // Here a fallback only happens when a backup exists, so an inactive right
                        // neighbor with no backup stays selected.
                        if (!selectOnRight.gameObject.activeSelf && selectOnRightBackup != null)
                        {
                            if (selectOnRightBackup.gameObject.activeSelf)
                            {
                                UICamera.selectedObject = selectOnRightBackup.gameObject;
                            }
                            else
                            {
                                UICamera.selectedObject = gameObject;
                            }
                        }

                        if (selectOnRight.gameObject.GetComponent<UIButtonKeysExt>().backToLast)
                        {
                            selectOnRight.gameObject.GetComponent<UIButtonKeysExt>().selectOnLeft = gameObject.GetComponent<UIButtonKeysExt>();
                        }
                    }

                    break;

                case KeyCode.UpArrow:

                    // In a scroll view the arrows move the panel and never change selection; up
                    // steps it by -140 only while its local y is above 280.
                    if (isScrollView)
                    {
                        if (transform.localPosition.y > 280)
                        {
                            GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(0, -140, 0));
                        }
                        break;
                    }

                    if (selectOnUp != null)
                    {
                        UICamera.selectedObject = selectOnUp.gameObject;

                        if (!selectOnUp.gameObject.activeSelf && selectOnUpBackup != null)
                        {
                            UICamera.selectedObject = selectOnUpBackup.gameObject.activeSelf ? selectOnUpBackup.gameObject : gameObject;
                            // Only this case sends OnHover to the fallback target.
                            UICamera.Notify(UICamera.selectedObject, "OnHover", true);
                        }

                        if (selectOnUp.gameObject.GetComponent<UIButtonKeysExt>().backToLast)
                        {
                            selectOnUp.gameObject.GetComponent<UIButtonKeysExt>().selectOnDown = gameObject.GetComponent<UIButtonKeysExt>();
                        }
                    }

                    break;

                case KeyCode.DownArrow:

                    if (isScrollView)
                    {
                        // The limit is 140 per child of the panel's first child. With five rows it
                        // is 700, so down steps continue while y is below 700.
                        if (transform.localPosition.y < this.GetComponent<UIDraggablePanel>().transform.GetChild(0).transform.childCount * 140)
                        {
                            this.GetComponent<UIDraggablePanel>().MoveRelative(new Vector3(0, 140, 0)); 
                        }
                        break;
                    }

                    if (selectOnDown != null)
                    {
                        UICamera.selectedObject = selectOnDown.gameObject;
             
                        if (!selectOnDown.gameObject.activeSelf)
                        {
                            if (selectOnDownBackup != null && selectOnDownBackup.gameObject.activeSelf)
                            {
                                UICamera.selectedObject = selectOnDownBackup.gameObject;
                            }
                            else
                            {
                                UICamera.selectedObject = gameObject;
                            }
                        }

                        if (selectOnDown.gameObject.GetComponent<UIButtonKeysExt>().backToLast)
                        {
                            selectOnDown.gameObject.GetComponent<UIButtonKeysExt>().selectOnUp = gameObject.GetComponent<UIButtonKeysExt>();
                        }
                    }

                    break;
                case KeyCode.Tab:
                    
                    // Shift+Tab tries left, up, down, then right, and plain Tab tries the reverse
                    // order; neither checks whether the target is active.
                    if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
                    {
                        if (selectOnLeft != null)
                        {
                            UICamera.selectedObject = selectOnLeft.gameObject;
                        }
                        else if (selectOnUp != null)
                        {
                            UICamera.selectedObject = selectOnUp.gameObject;
                        }
                        else if (selectOnDown != null)
                        {
                            UICamera.selectedObject = selectOnDown.gameObject;
                        }
						else if (selectOnRight != null)
						{
							UICamera.selectedObject = selectOnRight.gameObject;
						}
                    }
                    else
                    {
						if (selectOnRight != null)
						{
							UICamera.selectedObject = selectOnRight.gameObject;
						}
						else if (selectOnDown != null)
						{
							UICamera.selectedObject = selectOnDown.gameObject;
						}
						else if (selectOnUp != null)
						{
							UICamera.selectedObject = selectOnUp.gameObject;
						}
						else if (selectOnLeft != null)
						{
							UICamera.selectedObject = selectOnLeft.gameObject;
						}
                    }
                    break;

            }
        }
    }

    private void OnClick()
    {
        // Menu buttons move the selection to selectOnClick; otherwise a release button hands it to
        // selectOnDisable.
        if (enabled && selectOnClick != null && isMenu)
        {
            UICamera.selectedObject = selectOnClick.gameObject;
        }
        else if (release)
        {
            UICamera.selectedObject = selectOnDisable.gameObject;
        }
    }

    /// <summary>
    /// Each press or release on any instance overwrites the shared flag, so the latest event wins.
    /// </summary>
    private void OnPress(bool down)
    {
        isPressed = down;    
    }

    /// <summary>
    /// Hands the selection to selectOnDisable when this button turns off, provided that target's
    /// component is enabled.
    /// </summary>
    private void OnDisable()
    {
        if (enabled && selectOnDisable != null && selectOnDisable.enabled)
        {
            UICamera.selectedObject = selectOnDisable.gameObject;
        }
    }
}
