/*
 * Shows at most one speech bubble from two GameObject arrays: each request hides every bubble in
 * both arrays, then activates the chosen one and plays interface sound 6. Normal bubbles are
 * withheld while the potions dialog, the listening object or the video prompt is showing; sleeping
 * bubbles skip that check.
 */
using UnityEngine;
using static KontrolaAnimacija;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using Firebase.Database;
using Firebase;



using System.Security.Cryptography;
using Random = UnityEngine.Random;

public class KontrolaBubbles : MonoBehaviour
{
	public GameObject[] bubbles;
	public KontrolaAnimacija animacije;
	public KontrolaZvuka kontrolaZvuka;

	public GameObject[] bubblesZaSpavacu;
	public GameObject slushanjeObjekat;


	bool ProveriZaBubble(){
		if(PotionsDijalog.prikazanEkran || slushanjeObjekat.activeInHierarchy || WatchVideoAwesome.prikazanVideoAwesome) {
			return true;
		}
		return false;
	}

	public void UpaliBubble(int arg){
		
		UgasiSveBubbles();
		UgasiSveBubblesZaSpavacu();
		// Both arrays are already hidden at this point, so a blocked request leaves nothing shown
		// and plays no sound.
		if(ProveriZaBubble()) {
		 return;
		}
		animacije.UgasiSlushanje();
		for (int i = 0; i < bubbles.Length; i++)
		{
			bubbles[i].SetActive(false);
		}

		kontrolaZvuka.PustiZvukInterface(6);

		bubbles[arg].SetActive(true);

	}

	public void UgasiSveBubbles()
	{
		for (int i = 0; i < bubbles.Length; i++)
		{
			bubbles[i].SetActive(false);
		}
	}

	public void UpaliBubbleZaSpavacu(int arg)
	{
		
		UgasiSveBubbles();
		UgasiSveBubblesZaSpavacu();

		// Null slots are tolerated here and in UgasiSveBubblesZaSpavacu, but arg must still be a
		// valid index.
		if (bubblesZaSpavacu[arg] != null){
			bubblesZaSpavacu[arg].SetActive(true);
		}
		
		KontrolaZvuka.kontrolaZvuka.PustiZvukInterface(6);

	}

	public void UgasiSveBubblesZaSpavacu(){
		Debug.Log ("UgasiSveBubblesZaSpavacu");
		for (int i = 0; i < bubblesZaSpavacu.Length; i++)
		{
			if (bubblesZaSpavacu[i] != null)
			{
				bubblesZaSpavacu[i].SetActive(false);
			}
		}
	}
}
