using UnityEngine;

/// <summary>
/// The grab attachment: while a button is held its two jaws turn apart (open) or together
/// (close).
/// </summary>
public class Ticks : MonoBehaviour
{
    public Transform leftJaw, rightJaw;
    public float speed = 40f;
    bool open, close;

    public void TuckOpen(bool pressed)
    {
        open = pressed;
    }

    public void TuckClose(bool pressed)
    {
        close = pressed;
    }

    void Update()
    {
        float step = ((open ? 1 : 0) - (close ? 1 : 0)) * speed * Time.deltaTime;
        if (step != 0)
        {
            leftJaw.Rotate(0, -step, 0);
            rightJaw.Rotate(0, step, 0);
        }
    }
}
