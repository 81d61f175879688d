using UnityEngine;

/// <summary>
/// The excavator's front loader: while a button is held the front bucket turns up or down.
/// </summary>
public class FrontArrow : MonoBehaviour
{
    public Transform frontBucket;
    public float speed = 40f;
    bool up, down;

    public void FrontBucketUp(bool pressed)
    {
        up = pressed;
    }

    public void FrontBucketDown(bool pressed)
    {
        down = pressed;
    }

    void Update()
    {
        float step = ((down ? 1 : 0) - (up ? 1 : 0)) * speed * Time.deltaTime;
        if (step != 0)
        {
            frontBucket.Rotate(step, 0, 0);
        }
    }
}
