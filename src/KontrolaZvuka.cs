using UnityEngine;

/// <summary>
/// Interface sounds of the pet's screen, reachable through the static kontrolaZvuka.
/// </summary>
public class KontrolaZvuka : MonoBehaviour {

    public static KontrolaZvuka kontrolaZvuka;
    public AudioSource[] zvuciInterface;

    void Awake()
    {
        kontrolaZvuka = this;
    }

    public void PustiZvukInterface(int arg)
    {
        zvuciInterface[arg].Play();
    }
}
