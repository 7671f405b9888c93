/*
 * Shows in the SpriteRenderer the SpriteMappingData entry picked by CurrentSpriteIndex, in edit
 * mode too. The sprite is written only on frames where that index differs from the value last
 * seen.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SpriteLoaderAndAnimator : MonoBehaviour 
{
    public Sprite[] SpriteMappingData;
    [HideInInspector]
    public float CurrentSpriteIndex = 0;

    private SpriteRenderer _spriteRenderer;
    private float _prevSpriteIndex;

    void Awake()
    {
        _spriteRenderer = GetComponent<SpriteRenderer>();
        _prevSpriteIndex = CurrentSpriteIndex;
    }

    void Update()
    {
        if (CurrentSpriteIndex != _prevSpriteIndex)
        {
            // The float is truncated toward zero, so 2.7 picks sprite 2. An index outside the
            // array leaves the current sprite as it is.
            OnCurrentSpriteValueChange((int)CurrentSpriteIndex);
            _prevSpriteIndex = CurrentSpriteIndex;
        }
    }

    void OnCurrentSpriteValueChange(int ChangedSpriteIndex)
    {
        if (ChangedSpriteIndex >= 0 && ChangedSpriteIndex < SpriteMappingData.Length)
        {
            _spriteRenderer.sprite = SpriteMappingData[ChangedSpriteIndex];
        }
    }
}
