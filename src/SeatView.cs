using UnityEngine;

/// <summary>
/// A seat point of the restaurant: whether a customer has taken it.
/// </summary>
public class SeatView : MonoBehaviour
{
    public bool hasGuest { get; private set; }

    public void SetHasGuest(bool enable)
    {
        hasGuest = enable;
    }
}
