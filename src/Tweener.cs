/// <summary>
/// Moves a float toward a target at a fixed speed per second, optionally ping-ponging between two
/// ends. SetTarget stores the reversed pair in vTarget1 and vTarget2, so each finished leg can call
/// SetTarget again for the way back. Disable only stops the next leg from starting, and Activate
/// starts the stored leg when the tween is idle.
/// </summary>
public class Tweener
{
    private bool vAdd;
    private bool vLoop;
    private bool vMoving;
    private bool vEnabled;
    private float vTarget1;
    private float vTarget2;
    private float vTarget;
    private float vSpeed;
    private float vValue;

    public Tweener(float pFrom, float pTo, float pSpeed, bool pEnabled, bool pLoop)
    {
        if (pEnabled)
        {
            SetTarget(pFrom, pTo);
        }
        else
        {
            vMoving = false;
            // A disabled tween holds at pFrom with the pair unswapped, so Activate runs from pFrom
            // to pTo first.
            vValue = pFrom;
            vTarget1 = pFrom;
            vTarget2 = pTo;
        }
        vEnabled = pEnabled;
        vSpeed = pSpeed;
        vLoop = pLoop;
    }


    public void Activate()
    {
        vEnabled = true;
        if (!vMoving)
        {
            SetTarget(vTarget1, vTarget2);
        }
    }

    public void Disable()
    {
        vEnabled = false;
    }

    public float GetValue()
    {
        return vValue;
    }

    /// <summary>
    /// Returns +vSpeed while rising, -vSpeed while falling and 0 when stopped.
    /// </summary>
    public float GetSens()
    {
		if (vMoving){
			return (vAdd?1:-1)*vSpeed;
		}
		return 0;
    }

    private void SetTarget(float pFrom, float pTo)
    {
        vTarget1 = pTo;
        vTarget2 = pFrom;
        vTarget = pTo;
        vValue = pFrom;
        vMoving = true;
        // Equal ends count as falling; Update then reaches the target on its first call and stops.
        if (pFrom < pTo)
        {
            vAdd = true;
        }
        else
        {
            vAdd = false;
        }
    }

    public void Update()
    {
        Update(UnityEngine.Time.deltaTime);
    }

    public void Update(float dt)
    {
        if (vMoving)
        {
            // Overshoot is clamped. From 0 to 10 at speed 70 with dt 0.02, each step adds 1.4, so
            // the eighth step hits 11.2, which is clamped to 10 before the leg back to 0 starts.
            float vIncr = dt * vSpeed;
            if (vAdd)
            {
                vValue += vIncr;
                if (vValue >= vTarget)
                {
                    vValue = vTarget;
                    vMoving = false;
                    if (vLoop && vEnabled)
                    {
                        SetTarget(vTarget1, vTarget2);
                    }
                }
            }
            else
            {
                vValue -= vIncr;
                if (vValue <= vTarget)
                {
                    vValue = vTarget;
                    vMoving = false;
                    if (vLoop && vEnabled)
                    {
                        SetTarget(vTarget1, vTarget2);
                    }
                }
            }
        }
    }
}
