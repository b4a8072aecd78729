using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Hands the screen's press, drag and release to the camera through the message center.
/// </summary>
public class CameraInput : MonoBehaviour, IPointerDownHandler, IDragHandler, IPointerUpHandler
{
    public void OnPointerDown(PointerEventData eventData)
    {
        Facade.SendNotification(MsgDefine.INPUT_DOWN, eventData);
    }

    public void OnDrag(PointerEventData eventData)
    {
        Facade.SendNotification(MsgDefine.INPUT_DRAG, eventData);
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        Facade.SendNotification(MsgDefine.INPUT_UP, eventData);
    }
}
