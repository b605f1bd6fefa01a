using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// A hold button, such as the rear mirror's: basili is true from pointer down to pointer up.
/// </summary>
public class UIControl : MonoBehaviour, IPointerDownHandler, IPointerUpHandler {

    public bool basili;

    public void OnPointerDown(PointerEventData eventData)
    {
        basili = true;
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        basili = false;
    }
}
