using UnityEngine;

/// <summary>
/// Drives an excavator or the sand pick-up from the on-screen buttons: forward while racing,
/// backward while reversing, and turning right or left while it moves.
/// </summary>
public class CarControllerEX : MonoBehaviour
{
    public float speed = 5f;
    public float turnSpeed = 30f;
    bool race, reverse, right, left;

    public void RaceButton(bool pressed)
    {
        race = pressed;
    }

    public void ReverseButton(bool pressed)
    {
        reverse = pressed;
    }

    public void RightButton(bool pressed)
    {
        right = pressed;
    }

    public void LeftButton(bool pressed)
    {
        left = pressed;
    }

    void Update()
    {
        float move = (race ? 1 : 0) - (reverse ? 1 : 0);
        float turn = (right ? 1 : 0) - (left ? 1 : 0);
        if (move != 0)
        {
            transform.Rotate(0, turn * turnSpeed * Time.deltaTime, 0);
            transform.Translate(0, 0, move * speed * Time.deltaTime);
        }
    }
}
