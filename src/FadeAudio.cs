/*
 * Fades the attached AudioSource over about 1/speed seconds, from 0 up to 1 when fadeIn is set,
 * otherwise from its starting volume down to 0, then removes this component.
 */
using UnityEngine;

public class FadeAudio : MonoBehaviour
{

    public bool fadeIn;
    public float speed = .1f;
    float t;

    AudioSource source;
    float maxvolume = 1;

    void Start()
    {
        source = GetComponent<AudioSource>();
        maxvolume = source.volume;
    }

    // Update is called once per frame
    void Update()
    {
        t += Time.deltaTime * speed;
        if (fadeIn)
            source.volume = Mathf.Lerp(0, 1, t);
        else
            source.volume = Mathf.Lerp(maxvolume, 0, t);

        if (t > 1)
            Destroy(this);
    }
}
