using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
/// <summary>
/// Invokes the Button's onClick only when the pointer lands within a circle centred in the rect.
/// </summary>
public class 圆形按钮: MonoBehaviour, IPointerClickHandler, IPointerEnterHandler, IPointerExitHandler
{
    [Tooltip("点击有效半径（以像素为单位，相对于 Image 宽高的一半）")]
    public float radiusMultiplier = 1.0f;

    private RectTransform rectTransform;
    private Vector2 center;

    void Start()
    {
        rectTransform = GetComponent<RectTransform>();
        // 计算按钮中心
        center = rectTransform.rect.center;
        // The Button would take every click itself, inside the circle or not; only this script invokes it.
        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.enabled = false;
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (IsInsideCircle(eventData))
        {
            // 鼠标左键或点击触控
            Button button = GetComponent<Button>();
            if (button != null && button.interactable)
            {
                // Nothing happens if no Button sits on the same object, or while it isn't interactable.
                button.onClick.Invoke();
            }
        }
    }

    public void OnPointerEnter(PointerEventData eventData)
    {
    }

    public void OnPointerExit(PointerEventData eventData)
    {
    }

    private bool IsInsideCircle(PointerEventData eventData)
    {
        // 将屏幕坐标转换到局部坐标
        if (!RectTransformUtility.ScreenPointToLocalPointInRectangle(
            rectTransform,
            eventData.position,
            eventData.pressEventCamera,
            out Vector2 localPoint))
        {
            // Points that cannot be mapped into the rect's plane count as outside.
            return false;
        }

        float distance = Vector2.Distance(localPoint, center);
        // The radius is half the shorter side times radiusMultiplier. A 200x100 rect with
        // multiplier 1.5 gives radius 75.
        float radius = Mathf.Min(rectTransform.rect.width, rectTransform.rect.height) / 2f * radiusMultiplier;

        return distance <= radius;
    }
}
