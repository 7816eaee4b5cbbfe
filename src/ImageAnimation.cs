/*
 * Animates a UI Image by counting Update calls: with spritePerFrame 6 the sprite changes on every
 * sixth frame. Without looping it stops after showing the last sprite, and destroyOnEnd removes
 * the object at that point.
 */
using UnityEngine;
using UnityEngine.UI;

public class ImageAnimation : MonoBehaviour
{

    public Sprite[] sprites;
    public int spritePerFrame = 6;
    public bool loop = true;
    public bool destroyOnEnd = false;

    private int index = 0;

    private Image image;

    private int frame = 0;

    void Awake()
    {
        image = GetComponent<Image>();
    }

    void Update()
    {
        if (!loop && index == sprites.Length) return;
        frame++;
        if (frame < spritePerFrame) return;

        image.sprite = sprites[index];
        frame = 0;
        index++;
        if (index >= sprites.Length)
        {
            if (loop) index = 0;
            if (destroyOnEnd) Destroy(gameObject);

        }
    }
}
