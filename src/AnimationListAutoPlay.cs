/*
 * Plays the clips in animations one after another on the attached Animation component, starting
 * the next whenever nothing is playing, and stops after the last.
 */
using UnityEngine;

public class AnimationListAutoPlay : MonoBehaviour
{
    Animation an;
    public AnimationClip[] animations;
    int index;
    // Use this for initialization
    void Start()
    {
        index = 0;
        an = GetComponent<Animation>();
    }

    private void Update()
    {
        if (!an.isPlaying && index < animations.Length)
        {
            an.clip = animations[index];
            an.Play();
            index++;
        }
    }
}
