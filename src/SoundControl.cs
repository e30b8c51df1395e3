using UnityEngine;

/// <summary>
/// The "Sounds" object: 0 click, 4 music loop, 5 fail, 6 open.
/// </summary>
public class SoundControl : MonoBehaviour {

    public AudioSource[] zvuci;

    public void PustiZvuk(int arg)
    {
        zvuci[arg].Play();
    }

    public void PustiLoop(int arg)
    {
        zvuci[arg].loop = true;
        if (!zvuci[arg].isPlaying)
        {
            zvuci[arg].Play();
        }
    }

    public void ZaustaviLoop(int arg)
    {
        zvuci[arg].Stop();
    }
}
