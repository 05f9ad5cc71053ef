/*
 * Moves a platform between its start and an offset given in blocks, using one Tweener per axis
 * that ISwitchable.SwitchON and SwitchOFF start and stop. The collision callbacks track whether
 * Player1 is on it, and while that holds, Update passes the horizontal tween speed to
 * Player1.upDownMoveX.
 */
using UnityEngine;

public class UpDown : Decor, ISwitchable
{
    private new bool pompierIsOn;
    private float startX, startY;
    private Tweener moveX, moveY;
    
    public void Setup(float pDeltaX, float pDeltaY, bool pEnabled, bool pLoop, int pTagID)
    {
        Vector3 pos = transform.localPosition;
        // Offsets are in blocks scaled by tailleBlocs, moving at 70 units per second. With a
        // tailleBlocs of 50, pDeltaY = 2 gives a 100-unit leg of about 1.43 seconds. An axis with
        // no offset gets no Tweener and stays at its start.
        moveX = createValue(pos.x, pos.x + (pDeltaX * GameManager.Instance.tailleBlocs), 70, pEnabled, pLoop);
        moveY = createValue(pos.y, pos.y + (pDeltaY * GameManager.Instance.tailleBlocs), 70, pEnabled, pLoop);
        tagID = pTagID;

        startX = pos.x;
        startY = pos.y;
    }

    private static Tweener createValue(float pFrom, float pTo, float pSpeed, bool pEnabled, bool pLoop)
    {
        if (pFrom == pTo) return null;
        return new Tweener(pFrom, pTo, pSpeed, pEnabled, pLoop);
    }

    public void OnCollisionStay(Collision collision)
    {
        if (collision.gameObject == GameManager.instance.Player1.gameObject)
        {
            // Player1 also counts as on the platform when no contact points are reported, or when
            // the first contact's normal points down.
            if (collision.contacts.Length == 0 || collision.contacts[0].normal.y < 0f)
            {
                pompierIsOn = true;
            }
        }
    }

    public void OnCollisionExit(Collision collision)
    {
        if (collision.gameObject == GameManager.instance.Player1.gameObject)
        {
            pompierIsOn = false;
            // Clears the carried speed when Player1 leaves.
            GameManager.Instance.Player1.upDownMoveX = 0;
        }
    }

    #region ISwitchable Interface
    public int Ident
    {
        get { return tagID; }
    }

    public bool IsON
    {
        get { return false; }
    }

    public bool IsOFF
    {
        get { return false; }
    }

    public bool Toggle()
    {
        return false;
    }

    public bool SwitchON()
    {
        if (moveX != null)
        {
            moveX.Activate();
        }
        if (moveY != null)
        {
            moveY.Activate();
        }
        // The switch calls return false whatever they do, and Activate on a tween that is already
        // moving only re-enables its looping.
        return false;
    }

    public bool SwitchOFF()
    {
        if (moveX != null)
        {            
            moveX.Disable();
        }
        if (moveY != null)
        {
            moveY.Disable();
        }
        return false;
    }
    #endregion

    public void Update()
    {
        // Outside RUNNING the tweens are not stepped, so the platform freezes in place.
        if (GameManager.Instance.Status != GameManager.RUNNING) return;

        float valX, speedX;
        if (moveX != null)
        {            
            moveX.Update();
            valX = moveX.GetValue();
            speedX = moveX.GetSens();
        }
        else
        {
            valX = startX;
            speedX = 0.0f;
        }

        float valY;
        if (moveY != null)
        {            
            moveY.Update();
            valY = moveY.GetValue();
        }
        else
        {
            valY = startY;
        }

        // The two-argument Vector3 sets local z to 0.
        this.transform.localPosition = new Vector3(valX, valY);

        if (pompierIsOn)
        {
            GameManager.Instance.Player1.upDownMoveX = speedX;
        }
    }

}
