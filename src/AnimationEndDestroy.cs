/*
 * Hides its game object once the Animation component on it is missing or has finished playing,
 * checked every frame.
 */
using UnityEngine;

public class AnimationEndDestroy : MonoBehaviour
{
    /// <summary>
    /// Looked up afresh on each access.
    /// </summary>
    Animation anim
    {
        get
        {
            if (GetComponent<Animation>())
            {
                return GetComponent<Animation>();
            }

            return null;
        }
    }

    void Update()
    {
        if (anim == null)
        {
            gameObject.SetActive(false);
            return;
        }

        if (!anim.isPlaying)
        {
            gameObject.SetActive(false);
        }
    }
}
