/*
 * Keeps an editable Texture2D copy of the picture chosen by ScreensControl.textureNum, loaded from
 * saved progress PNG when a PlayerPrefs key marks one, and changes its pixels from mouse input.
 * Update turns a press on the picture plane into a 4-neighbour flood fill (bucket, pattern) or the
 * start of a stroke, and held-button frames stamp the stroke onward. A fill or stroke that changes
 * pixels pushes the pixels from before it onto an undo list capped at 20. Undo, reset and tool
 * changes each cancel a running stroke. SaveCurrentProgress stores the PNG and the sticker
 * positions, then returns to the library.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using UnityEngine;

// Painting on the picture plane: bucket and pattern fill the touched region, brush, water colour
// and eraser draw round strokes. The working picture is a Texture2D shown by slika.
public class PaintControlLogic : MonoBehaviour
{
	public PaintScreen paintScreen;
	public Camera HudCamera;
	public Camera paintCamera;
	public SpriteRenderer slika;

	enum Alat { Bucket, Brush, Water, Pattern, Erase, Sticker }
	Alat alat = Alat.Bucket;

	Color32 boja = new Color32(255, 255, 255, 255);
	/// <summary>
	/// Filled by AddColorsToList with one entry per pen colour.
	/// </summary>
	List<Color32> boje = new List<Color32>();

	Texture2D tekstura;
	Color32[] original;
	List<Color32[]> undoLista = new List<Color32[]>();
	/// <summary>
	/// Adding a 21st snapshot drops the oldest one.
	/// </summary>
	const int maxUndo = 20;

	// stanje poteza (brush, water, eraser)
	bool potez = false;
	/// <summary>
	/// Tracks whether this stroke has already pushed its undo snapshot.
	/// </summary>
	bool potezUndo = false;
	Color32[] radni;
	/// <summary>
	/// Holds the pixels at press time, which serve as the stroke's undo state and as water colour's
	/// base.
	/// </summary>
	Color32[] pocetak;
	/// <summary>
	/// Marks the pixels already tinted, so water colour mixes each pixel once per stroke.
	/// </summary>
	bool[] dodirnut;
	int zadnjiX = -1, zadnjiY = -1;

	public void SetUpPaintPlane(string from)
	{
		int i = ScreensControl.textureNum;
		potez = false;
		undoLista.Clear();
		Texture2D orig = Resources.Load<Texture2D>("ResourcesColoring/Slike/" + i);
		// The unchanged pixels are kept for the eraser and for reset.
		original = orig.GetPixels32();
		tekstura = new Texture2D(orig.width, orig.height);
		if (PlayerPrefs.HasKey("progres" + i))
		{
			tekstura.LoadImage(File.ReadAllBytes(Path.Combine(Application.persistentDataPath, "progres" + i + ".png")));
		}
		else
		{
			// A copy is used so painting never changes original.
			tekstura.SetPixels32(KopijaNiza(original));
		}
		tekstura.Apply();
		slika.sprite = Sprite.Create(tekstura, new Rect(0, 0, tekstura.width, tekstura.height), new Vector2(0.5f, 0.5f));

		paintScreen.AddSavedStickers();
	}

	public void SetColor(Color32 c)
	{
		boja = c;
	}

	public void AddColorsToList()
	{
		boje = new List<Color32>();
		for (int i = 0; i < paintScreen.penColors.Length; i++)
		{
			boje.Add(paintScreen.ReturnColor(i));
		}
	}

	public void bucketFunction() { IzaberiAlat(Alat.Bucket); }
	public void brushFunction() { IzaberiAlat(Alat.Brush); }
	public void WaterFunction() { IzaberiAlat(Alat.Water); }
	public void PatternFunction() { IzaberiAlat(Alat.Pattern); }
	public void eraseFunction() { IzaberiAlat(Alat.Erase); }
	public void StickerFunction() { IzaberiAlat(Alat.Sticker); }

	void IzaberiAlat(Alat a)
	{
		alat = a;
		potez = false;
	}

	public void undoFunction()
	{
		potez = false;
		if (undoLista.Count == 0) return;
		// The last snapshot is restored, so repeated undos step back in order.
		tekstura.SetPixels32(undoLista[undoLista.Count - 1]);
		undoLista.RemoveAt(undoLista.Count - 1);
		tekstura.Apply();
	}

	public void resetFunction()
	{
		potez = false;
		undoLista.Clear();
		tekstura.SetPixels32(KopijaNiza(original));
		tekstura.Apply();
	}

	public void SaveCurrentProgress()
	{
		int i = ScreensControl.textureNum;
		SacuvajPng("progres" + i + ".png");
		// The value only marks that progress exists. SetUpPaintPlane checks HasKey alone.
		PlayerPrefs.SetString("progres" + i, "sss");

		List<Vector3> stikeri = new List<Vector3>();
		Transform kontejner = paintScreen.StickerContainer.transform;
		for (int k = 0; k < kontejner.childCount; k++)
		{
			Transform st = kontejner.GetChild(k);
			// The sticker number is parsed from the name of child 0's sprite and stored as z,
			// beside the world x and y. The sprite names must therefore be numeric.
			float broj = float.Parse(st.GetChild(0).GetComponent<SpriteRenderer>().sprite.name, CultureInfo.InvariantCulture);
			stikeri.Add(new Vector3(st.position.x, st.position.y, broj));
		}
		PlayerPrefsX.SetVector3Array(i.ToString(), stikeri.ToArray());

		paintScreen.ContinueToLibraryScren();
	}

	public void shareFunction()
	{
		SacuvajPng("share.png");
		paintScreen.ContinueToShareScren();
	}

	void SacuvajPng(string ime)
	{
		Directory.CreateDirectory(Application.persistentDataPath);
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, ime), tekstura.EncodeToPNG());
	}

	void Update()
	{
		// While a dialog is open, no picture is loaded, or the sticker tool is on, input is
		// ignored and a stroke is cancelled.
		if (DialogsControl.dialogActive || tekstura == null || alat == Alat.Sticker)
		{
			potez = false;
			return;
		}
		if (Input.GetMouseButtonDown(0))
		{
			Pritisak();
		}
		else if (potez && Input.GetMouseButton(0))
		{
			int x, y;
			if (TackaNaSlici(out x, out y))
			{
				Potez(x, y);
			}
			else
			{
				// the pointer left the plane: the next hit starts a new segment
				zadnjiX = -1;
			}
		}
		// Releasing the button ends the stroke.
		if (!Input.GetMouseButton(0) || Input.GetMouseButtonUp(0))
		{
			potez = false;
		}
	}

	void Pritisak()
	{
		potez = false;
		RaycastHit hit;
		// A press whose HUD ray hits any collider within 30 units is left to the HUD.
		if (Physics.Raycast(HudCamera.ScreenPointToRay(Input.mousePosition), out hit, 30f)) return;
		int x, y;
		if (!TackaNaSlici(out x, out y)) return;

		if (alat == Alat.Bucket || alat == Alat.Pattern)
		{
			Popuni(x, y);
			return;
		}
		potez = true;
		potezUndo = false;
		radni = tekstura.GetPixels32();
		pocetak = KopijaNiza(radni);
		dodirnut = new bool[radni.Length];
		zadnjiX = -1;
		Potez(x, y);
	}

	// piksel slike ispod pokazivaca; false kad zrak ne pogodi ravan (ili je ispred nje nalepnica)
	bool TackaNaSlici(out int px, out int py)
	{
		px = py = 0;
		RaycastHit hit;
		if (!Physics.Raycast(paintCamera.ScreenPointToRay(Input.mousePosition), out hit, 100f)) return false;
		if (hit.transform.name != "PaintPlaneCol") return false;
		BoxCollider col = slika.GetComponent<BoxCollider>();
		Vector3 skala = slika.transform.lossyScale;
		Vector3 centar = slika.transform.position + Vector3.Scale(col.center, skala);
		Vector3 vel = Vector3.Scale(col.size, skala);
		// The hit becomes a fraction of the collider's world size. For example, on a plane 8 wide
		// centred at x 0, a hit at x 2 gives u 0.75, which is pixel 300 of 400.
		float u = (hit.point.x - (centar.x - vel.x / 2f)) / vel.x;
		float v = (hit.point.y - (centar.y - vel.y / 2f)) / vel.y;
		px = Mathf.Clamp(Mathf.FloorToInt(u * tekstura.width), 0, tekstura.width - 1);
		py = Mathf.Clamp(Mathf.FloorToInt(v * tekstura.height), 0, tekstura.height - 1);
		return true;
	}

	// bucket/pattern: 4-susedna oblast piksela iste boje kao dodirnuti
	void Popuni(int sx, int sy)
	{
		int w = tekstura.width, h = tekstura.height;
		Color32[] p = tekstura.GetPixels32();
		Color32[] pre = KopijaNiza(p);
		Color32 cilj = p[sy * w + sx];
		Color32 puna = new Color32(boja.r, boja.g, boja.b, 255);
		// A bucket fill with the colour already there does nothing. A pattern fill still runs.
		if (alat == Alat.Bucket && Isto(cilj, puna)) return;

		Color32[] pat = null;
		int pw = 0, ph = 0;
		float rx = 0, ry = 0;
		if (alat == Alat.Pattern)
		{
			Texture2D pt = paintScreen.spritePattern.sprite.texture;
			pat = pt.GetPixels32();
			pw = pt.width;
			ph = pt.height;
			rx = paintScreen.spritePatternMat.GetFloat("RepeatX");
			ry = paintScreen.spritePatternMat.GetFloat("RepeatY");
		}

		bool promena = false;
		// Neighbours are tested against pre, the unpainted snapshot, so new colours never change
		// the region. poseceno keeps each pixel to one visit.
		bool[] poseceno = new bool[p.Length];
		Stack<int> stek = new Stack<int>();
		stek.Push(sy * w + sx);
		poseceno[sy * w + sx] = true;
		while (stek.Count > 0)
		{
			int idx = stek.Pop();
			int x = idx % w, y = idx / w;
			Color32 nova = puna;
			if (pat != null)
			{
				// The repeat values scale the tile. For example, with rx 2, a tile 64 wide and a
				// picture 512 wide, x 300 gives floor(300·2·64/512) = 75, and 75 % 64 = 11.
				Color32 c = pat[(Mathf.FloorToInt(y * ry * ph / h) % ph) * pw + Mathf.FloorToInt(x * rx * pw / w) % pw];
				nova = new Color32(c.r, c.g, c.b, 255);
			}
			if (!Isto(p[idx], nova)) { p[idx] = nova; promena = true; }

			if (x > 0) Sused(pre, poseceno, stek, idx - 1, cilj);
			if (x < w - 1) Sused(pre, poseceno, stek, idx + 1, cilj);
			if (y > 0) Sused(pre, poseceno, stek, idx - w, cilj);
			if (y < h - 1) Sused(pre, poseceno, stek, idx + w, cilj);
		}
		// A fill that changed no pixel leaves the undo list alone.
		if (!promena) return;
		DodajUndo(pre);
		tekstura.SetPixels32(p);
		tekstura.Apply();
	}

	void Sused(Color32[] pre, bool[] poseceno, Stack<int> stek, int idx, Color32 cilj)
	{
		if (poseceno[idx] || !Isto(pre[idx], cilj)) return;
		poseceno[idx] = true;
		stek.Push(idx);
	}

	// jedan korak poteza: pecati od zadnje tacke do (x, y) na svakih pola poluprecnika
	void Potez(int x, int y)
	{
		// The radius is width/40 with a minimum of 1, so a picture 400 wide gets 10.
		int r = Mathf.Max(1, tekstura.width / 40);
		bool promena = false;
		if (zadnjiX < 0)
		{
			promena = Pecat(x, y, r);
		}
		else
		{
			float d = Mathf.Sqrt((x - zadnjiX) * (x - zadnjiX) + (y - zadnjiY) * (y - zadnjiY));
			// Stamps are spaced about r/2 apart, so gaps don't appear. For example, with r 10 and
			// a move of 23 pixels, ceil(23/5) gives 5 stamps.
			int koraka = Mathf.Max(1, Mathf.CeilToInt(d / Mathf.Max(1f, r / 2f)));
			for (int k = 1; k <= koraka; k++)
			{
				float t = (float)k / koraka;
				if (Pecat(Mathf.RoundToInt(Mathf.Lerp(zadnjiX, x, t)), Mathf.RoundToInt(Mathf.Lerp(zadnjiY, y, t)), r)) promena = true;
			}
		}
		zadnjiX = x;
		zadnjiY = y;
		if (!promena) return;
		if (!potezUndo)
		{
			// Only the first step that changes pixels pushes pocetak, so one undo removes the
			// whole stroke.
			DodajUndo(pocetak);
			potezUndo = true;
		}
		tekstura.SetPixels32(radni);
		tekstura.Apply();
	}

	bool Pecat(int cx, int cy, int r)
	{
		int w = tekstura.width, h = tekstura.height;
		Color32 puna = new Color32(boja.r, boja.g, boja.b, 255);
		bool promena = false;
		for (int y = Mathf.Max(0, cy - r); y <= Mathf.Min(h - 1, cy + r); y++)
		{
			for (int x = Mathf.Max(0, cx - r); x <= Mathf.Min(w - 1, cx + r); x++)
			{
				if ((x - cx) * (x - cx) + (y - cy) * (y - cy) > r * r) continue;
				int idx = y * w + x;
				Color32 nova;
				if (alat == Alat.Erase) nova = original[idx];
				else if (alat == Alat.Water)
				{
					if (dodirnut[idx]) continue;
					dodirnut[idx] = true;
					Color32 s = pocetak[idx];
					// Each channel is averaged with the press-time pixel and rounded up, so 255
					// mixed with 0 gives 128.
					nova = new Color32((byte)((s.r + puna.r + 1) / 2), (byte)((s.g + puna.g + 1) / 2), (byte)((s.b + puna.b + 1) / 2), (byte)((s.a + puna.a + 1) / 2));
				}
				else nova = puna;
				if (!Isto(radni[idx], nova)) { radni[idx] = nova; promena = true; }
			}
		}
		return promena;
	}

	void DodajUndo(Color32[] stanje)
	{
		undoLista.Add(stanje);
		if (undoLista.Count > maxUndo) undoLista.RemoveAt(0);
	}

	static bool Isto(Color32 a, Color32 b)
	{
		return a.r == b.r && a.g == b.g && a.b == b.b && a.a == b.a;
	}

	static Color32[] KopijaNiza(Color32[] a)
	{
		Color32[] b = new Color32[a.Length];
		System.Array.Copy(a, b, a.Length);
		return b;
	}
}
