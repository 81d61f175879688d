using UnityEngine;

/// <summary>
/// The excavator's rear arm. Each button holds a flag; while it is held, Update turns that joint:
/// the arrow and the rod left or right about y, the piston, elbow, bucket and rod piston open or
/// close about x.
/// </summary>
public class RearArron : MonoBehaviour
{
    public Transform arrow, rode, piston, elbow, bucket, pistonRode;
    public float speed = 40f;
    bool arrowLeft, arrowRight, rodeLeft, rodeRight, pistonOpen, pistonClose;
    bool elbowOpen, elbowClose, bucketOpen, bucketClose, pistonRodeOpen, pistonRodeClose;

    public void BackArrowLeftMove(bool pressed) { arrowLeft = pressed; }
    public void BackArrowRightMove(bool pressed) { arrowRight = pressed; }
    public void BackRodeLeftMove(bool pressed) { rodeLeft = pressed; }
    public void BackRodeRightMove(bool pressed) { rodeRight = pressed; }
    public void BackPistonOpen(bool pressed) { pistonOpen = pressed; }
    public void BackPistonClose(bool pressed) { pistonClose = pressed; }
    public void BackPistonElbowOpen(bool pressed) { elbowOpen = pressed; }
    public void BackPistonElbowClose(bool pressed) { elbowClose = pressed; }
    public void BackPistonBucketOpen(bool pressed) { bucketOpen = pressed; }
    public void BackPistonBucketClose(bool pressed) { bucketClose = pressed; }
    public void BackPistonRodeOpen(bool pressed) { pistonRodeOpen = pressed; }
    public void BackPistonRodeClose(bool pressed) { pistonRodeClose = pressed; }

    void Update()
    {
        Turn(arrow, 0, arrowRight, arrowLeft);
        Turn(rode, 0, rodeRight, rodeLeft);
        Turn(piston, 1, pistonOpen, pistonClose);
        Turn(elbow, 1, elbowOpen, elbowClose);
        Turn(bucket, 1, bucketOpen, bucketClose);
        Turn(pistonRode, 1, pistonRodeOpen, pistonRodeClose);
    }

    /// <summary>
    /// Turns the joint about x (axisX 1) or y (axisX 0): forward while plus is held, back while
    /// minus is held.
    /// </summary>
    void Turn(Transform joint, int axisX, bool plus, bool minus)
    {
        float step = ((plus ? 1 : 0) - (minus ? 1 : 0)) * speed * Time.deltaTime;
        if (step != 0)
        {
            joint.Rotate(axisX * step, (1 - axisX) * step, 0);
        }
    }
}
