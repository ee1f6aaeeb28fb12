/*
 * Plays sound effects by index through this object's AudioSource. Awake copies sfx into the static
 * sfxstat and stores the source statically, so PlaySfxS works without a reference but uses the
 * instance that ran Awake last.
 */
using UnityEngine;

public class SfxManager : MonoBehaviour {

    public AudioClip[] sfx;

	public static AudioClip[] sfxstat;

    AudioSource audior;

    static AudioSource audios;

    static int lastIndex = 0;

    void Awake() {
		lastIndex = 1;
		sfxstat = new AudioClip[sfx.Length];
		System.Array.Copy (sfx, sfxstat, sfx.Length);

        audior = GetComponent<AudioSource>();
		audios = GetComponent<AudioSource>();
    }

    public void PlaySfx(int index) {
        // When lastIndex is 0, PlaySfx plays sfx[0] instead of the requested clip.
        if (lastIndex != 0) {
            audior.clip = sfx[index];
            lastIndex = index;
        }else {
            audior.clip = sfx[0];
        }
        audior.Play();
    }

	public static void PlaySfxS(int index) {
		audios.clip = sfxstat [index];
		lastIndex = index;
		print ("woo " + audios.clip);
		audios.Play ();
	}
}
