/*
 * Eases the sprite's colour each frame toward second while backgroundFade is true, otherwise
 * toward first.
 */
using UnityEngine;

public class BackgroundMenu : MonoBehaviour
{
    public Color first, second;
    [HideInInspector] public SpriteRenderer sprite;
    [HideInInspector] public bool backgroundFade = true;
    void Start()
    {
        sprite = GetComponent<SpriteRenderer>();
    }

    void Update()
    {
        if (backgroundFade)
        {
            // Each frame closes a deltaTime fraction of the remaining gap (about 1.7% at 60 fps),
            // so the colour approaches the target without exactly reaching it.
            sprite.color = Color.Lerp(sprite.color, second, Time.deltaTime);
        }
        else
        {
            sprite.color = Color.Lerp(sprite.color, first, Time.deltaTime);
        }
    }
}
