/*
 * Flickers a sprite by stepping through the Sprites array on random timers. Even indices are off
 * frames held for OffMin to OffMax seconds. Odd indices are on frames held for OnMin to OnMax
 * seconds and start the audio source.
 */
using UnityEngine;


public class Flicker : MonoBehaviour
{
    [SerializeField]
    private float _OffMinTime = 1.0f;
    [SerializeField]
    private float _OffMaxTime = 1.5f;
    [SerializeField]
    private float _OnMinTime = 0.3f;
    [SerializeField]
    private float _OnMaxTime = 0.5f;

    [SerializeField]
    private Sprite[] _Sprites;
    [SerializeField]
    private AudioSource _AudioSource;
    [SerializeField]
    private bool _StartOn;

    SpriteRenderer _Renderer;

    int _CurrSprite;
    float _Timer;


    void Awake()
    {
        _Renderer = GetComponent<SpriteRenderer>();

        if(_StartOn)
        {
            // Index 1 is the first on frame.
            _CurrSprite = 1;
            _Renderer.sprite = _Sprites[_CurrSprite];
        }
    }

    void Update()
    {
        _Timer -= Time.deltaTime;

        if(_Timer < 0)
        {
            // The timer starts at zero, so the first Update already advances; with two sprites the
            // index alternates 0, 1, 0, 1.
            _CurrSprite = (++_CurrSprite) % _Sprites.Length;

            if (_CurrSprite % 2 == 0)
            {
                _Timer = Random.Range(_OffMinTime, _OffMaxTime);
            }
            else
            {
                _Timer = Random.Range(_OnMinTime, _OnMaxTime);
                _AudioSource.Play();
            }

            _Renderer.sprite = _Sprites[_CurrSprite];
            
        }
    }
}
