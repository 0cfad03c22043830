/*
 * Makes a UI Image accept pointer hits only where its sprite is visibly opaque. Start caches the
 * Image and logs an error if its texture is missing or cannot be read. Each raycast then calls
 * IsRaycastLocationValid, which samples the texture's alpha under the pointer.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Place this on a button to allow raycast targeting on non
/// alpha channel areas of your image.
/// </summary>
public class AlphaButtonClickMask : MonoBehaviour, ICanvasRaycastFilter
{

    protected Image _image;

    public void Start()
    {
        _image = GetComponent<Image>();

        //Crash if image is not readable
        Texture2D tex = _image.sprite.texture;
        bool crash = false;
        if (tex != null)
        {
            try
            {
                tex.GetPixels32();
            }
            catch (UnityException e)
            {
                Debug.LogError(e.Message);
                crash = true;
            }
        }
        else
        {
            crash = true;
        }

        if (crash)
        {
            Debug.LogError("This script need an Image with a readbale Texture2D to work.");
        }
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        Vector2 local;
        RectTransformUtility.ScreenPointToLocalPointInRectangle(_image.rectTransform, sp, eventCamera, out local);
        // The local point is measured from the pivot, so dividing by the rect size and adding the
        // pivot gives a 0..1 position: width 200, pivot 0.5 and local.x 50 give 0.75.
        Vector2 normalized = new Vector2(local.x / _image.rectTransform.rect.width + _image.rectTransform.pivot.x,
                                     local.y / _image.rectTransform.rect.height + _image.rectTransform.pivot.y);
        // Maps that fraction into the sprite's pixels and then, on the next two lines, into UV:
        // sprite rect x 64 and width 128 give 160, and 160 over a texture width of 256 gives
        // 0.625.
        Vector2 textCoord = new Vector2(_image.sprite.rect.x + normalized.x * _image.sprite.rect.width,
                                    _image.sprite.rect.y + normalized.y * _image.sprite.rect.height);
        textCoord.x /= _image.sprite.texture.width;
        textCoord.y /= _image.sprite.texture.height;
        Color color = _image.sprite.texture.GetPixelBilinear(textCoord.x, textCoord.y);
        // Alpha at or below 0.1 rejects the hit, so transparent parts of the image ignore clicks.
        return (color.a > 0.1f);
    }
}
