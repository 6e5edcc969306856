/*
 * Drag handle of a UISlider that moves only along x. A mouse press records the offset between the
 * pointer and the handle. While the button is held, Update follows the pointer, clamps the handle
 * to 1.6 units either side of its parent and reports the new value to the slider. The cursor image
 * shows the click state while the handle is hovered or held.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class UISliderCursor : MonoBehaviour, IShowableSlow, IHideable,IHideableInstant
{
    [SerializeField] private UISlider slider;
    private bool holdingSlider;
    private bool pointerOver;
    private Camera uiCamera;
    private Vector3 pointerOffset;
    private Vector3 lastPosition;
    private SpriteRenderer mySpriteRenderer;
    private Collider col;
    public void Init(float initialValue)
    {
        // Scene names containing "level", in any case, use the camera manager's UI camera; other
        // scenes use Camera.main.
        bool isLevel = SceneManager.GetActiveScene().name.ToLower().Contains("level");
        uiCamera = isLevel ? R.get.cameraManager.cameraUI : Camera.main; 
        mySpriteRenderer = GetComponent<SpriteRenderer>();
        col = GetComponent<Collider>();



        transform.localPosition = transform.localPosition.WithX(ExtensionMethods.Remap(initialValue, 0, 1, -1.6f, 1.6f));
    }
    private void OnMouseEnter()
    {
        pointerOver = true;
        UpdateCursor();
    }
    private void OnMouseOver()
    {
        pointerOver = true;
        UpdateCursor();
    }
    private void OnMouseExit()
    {
        pointerOver = false;
        UpdateCursor();
    }
    private void OnMouseDown()
    {
        if (R.get.state == GameState.LEVEL)
        {
            R.get.interactionManager.HasClickedOnSomething();
        }

        Vector3 pointerWorldPos = uiCamera.ScreenToWorldPoint(Input.mousePosition);
        // Keeping the grab offset stops the handle from jumping to centre itself under the
        // pointer.
        pointerOffset = transform.position - pointerWorldPos;

        holdingSlider = true;

     
        UpdateCursor();
    }


    /// <summary>
    /// Unity calls this on release even after the pointer has left the handle, so a drag ends
    /// wherever the button is let go.
    /// </summary>
    private void OnMouseUp()
    {
        holdingSlider = false;
        UpdateCursor();
    }


    void UpdateCursor()
    {
        if (holdingSlider || pointerOver)
        {
            R.get.SetCursorClick();
        }
        else 
        {
            R.get.SetCursorBase();
        }
    }

    void Update()
    {
        if (!holdingSlider)
            return;

        float newX = (uiCamera.ScreenToWorldPoint(Input.mousePosition) + pointerOffset).x;
        // The clamp is in world space: with the parent at x = 2, the handle stays within 0.4 to
        // 3.6.
        newX = Mathf.Clamp(newX, transform.parent.position.x - 1.6f, transform.parent.position.x + 1.6f);
        transform.position = transform.position.WithX(newX);

        if(lastPosition != transform.position){
            // The value is only sent when the handle moved since the previous frame. The outer
            // clamp keeps it within 0..1.
            slider.ValueChanged(Mathf.Clamp(ExtensionMethods.Remap(transform.localPosition.x,-1.59f,1.59f,0f,1f),0f,1f));
        }

        lastPosition = transform.position;
    }

    public void ShowSlow()
    {
        mySpriteRenderer.enabled = true;
        mySpriteRenderer.DOFade(1, 0.15f).SetEase(Ease.InQuad);
        col.enabled = true;
    }

    public void Hide()
    {
        mySpriteRenderer.DOFade(0, 0.1f).SetEase(Ease.InQuad);
        col.enabled = false;
    }

    public void HideInstant()
    {
        mySpriteRenderer.SetAlpha(0);
        mySpriteRenderer.enabled = false;
        col.enabled = false;
    }
}
