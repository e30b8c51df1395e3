/*
 * Localizes a set of TextMesh labels from an XML resource chosen by the "jezik" PlayerPrefs key,
 * which defaults to "Engleski". PromeniJezik runs at Start: it first swaps the font and material
 * by language group, then sets each label from a child node of the root, scaling it by that node's
 * first attribute. For "Arapski" it then reshapes every label with ArabicFixer.
 * VratiMiTekstBojanka and VratiMiVelicinu reload and reparse the same file on each call and return
 * one node's text or size by index.
 */
using UnityEngine;
using System.Xml;
using System.Globalization;

public class xmlParserColoringPages : MonoBehaviour {



    public Font ObicanFont;
    public Material ObicanFontMaterijal;


    public Font taiFont;
    public Material taiMaterijal;


    public Font istocnjackiFont;
    public Material istocnjackiMaterijal;



    /// <summary>
    /// Must hold at least as many entries as brojkeZaTekstove, because every loop indexes it by
    /// that length; null entries are skipped.
    /// </summary>
    public TextMesh[] Tekstovi;
    TextAsset aset;

    int brojPom;
    /// <summary>
    /// Child-node indices into the XML root; entry i supplies the text and scale of Tekstovi[i].
    /// </summary>
    int[] brojkeZaTekstove = { 49,64,57,26,28 };

    string[] ImenaLok = {"Engleski","Francuski", "Spanski", "Ruski","Portugalski",
                            "Nemacki","Arapski","Holandski","Turski","Danski","Italijanski",
                            "Vijetnamski","Malezijski","Indonezanski","Tajlandski",
                            "Poljski","Srpski","Hrvatski","Kineski","Norveski","Svedski",
                            "Japanski","Ceski","Koreanski","Madjarski","Rumunski"};

    void Update () {

    }

    void Start()
    {

        PromeniJezik();
    }



    public void PromeniJezik()
    {
        

        // The stored language name is also the resource file name, so a TextAsset must exist for
        // every value this key can hold.
        string trenutniJezik = PlayerPrefs.GetString("jezik", "Engleski");

        Debug.Log("*************************** Jezik je *************************** " + trenutniJezik);


        float velicina = 1.0f;
        Vector3 VelicinaFont = new Vector3(1.0f, 1.0f, 1.0f);




        // For the default, this loads "Lokalizacija/MiniIgrice/Engleski" and parses its text.
        aset = (TextAsset)Resources.Load("Lokalizacija/MiniIgrice/" + trenutniJezik);
        XmlDocument doc = new XmlDocument();
        // With no resolver, parsing does not fetch external DTDs or entities.
        doc.XmlResolver = null;
        doc.LoadXml(aset.ToString());
        // Every lookup indexes this node's ChildNodes, so adding or removing a node in the file
        // shifts all the indices after it.
        XmlNode node = doc.FirstChild;




        // Thai uses its own font, the six listed languages share the eastern font, and every other
        // language uses the ordinary font; fonts are set before the texts are filled.
        if (trenutniJezik == "Tajlandski") //taj
        {
            PromeniFontZaTai();
        }
        else if (trenutniJezik == "Ruski" || trenutniJezik == "Arapski" || trenutniJezik == "Kineski" || trenutniJezik == "Japanski" || trenutniJezik == "Koreanski" || trenutniJezik == "Vijetnamski")
        {
            
            PromeniFontZaIstok();
        }
        else if (trenutniJezik != "Tajlandski")
        {
            
            VartiObicanFont();
            
        }



        for (int i = 0; i < brojkeZaTekstove.Length; i++)
        {
            if (Tekstovi[i] != null)
            {
                Tekstovi[i].text = node.ChildNodes[brojkeZaTekstove[i]].InnerText;
                // The size is the node's first attribute, written with a decimal point. For
                // example, "0.8" gives a scale of (0.8, 0.8, 0.8).
                velicina = float.Parse(node.ChildNodes[brojkeZaTekstove[i]].Attributes[0].Value.ToString(), CultureInfo.InvariantCulture);
                VelicinaFont.x = velicina;
                VelicinaFont.y = velicina;
                VelicinaFont.z = velicina;
                Tekstovi[i].transform.localScale = VelicinaFont;
            }
        }

        // Arabic reshaping runs after the loop because it rewrites the texts that were just
        // assigned.
        if (trenutniJezik == "Arapski") // sredjuje se za arapski
        {
            SrediArapskiObicni();
        }




    }

    /// <summary>
    /// Swaps font and renderer material together for each non-null label; PromeniFontZaTai and
    /// VartiObicanFont do the same with their own pair.
    /// </summary>
    void PromeniFontZaIstok()
    {



        for (int i = 0; i < brojkeZaTekstove.Length; i++)
        {
            if (Tekstovi[i] != null)
            {

                Tekstovi[i].font = istocnjackiFont;
                Tekstovi[i].GetComponent<Renderer>().material = istocnjackiMaterijal;

            }
        }



    }




    void PromeniFontZaTai()
    {



        for (int i = 0; i < brojkeZaTekstove.Length; i++)
        {
            if (Tekstovi[i] != null)
            {
                Tekstovi[i].font = taiFont;
                Tekstovi[i].GetComponent<Renderer>().material = taiMaterijal;

               
            }
        }



    }

    void VartiObicanFont()
    {

        for (int i = 0; i < brojkeZaTekstove.Length; i++)
        {
            if (Tekstovi[i] != null)
            {
                Tekstovi[i].font = ObicanFont;
                Tekstovi[i].GetComponent<Renderer>().material = ObicanFontMaterijal;
            }
        }
    }

    

    void SrediArapskiObicni()
    {
        for (int i = 0; i < brojkeZaTekstove.Length; i++)
        {

            if (Tekstovi[i] != null)
            {

                // Replaces each label's text with ArabicFixer.Fix applied to the text already set
                // on it.
                Tekstovi[i].text =  ArabicSupport.ArabicFixer.Fix(Tekstovi[i].text);

              

            }
        }
    }





    /// <summary>
    /// Returns the inner text of root child arg, reshaped for Arabic; arg uses the same indexing as
    /// brojkeZaTekstove.
    /// </summary>
    public string VratiMiTekstBojanka(int arg)
    {
        float velicina = 1.0f;
        

        string trenutniJezik =  PlayerPrefs.GetString("jezik",  "Engleski");
        aset = (TextAsset)Resources.Load("Lokalizacija/MiniIgrice/" + trenutniJezik);
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(aset.ToString());
        XmlNode node = doc.FirstChild;
        string rez = node.ChildNodes[arg].InnerText;
        if (trenutniJezik == "Arapski") // sredjuje se za arapski
        {
            rez = ArabicSupport.ArabicFixer.Fix(rez);
        }
        return rez;
    }


    /// <summary>
    /// Returns root child arg's first attribute, parsed with the invariant culture, so "0.8" reads
    /// as 0.8 in any locale.
    /// </summary>
    public float VratiMiVelicinu(int arg)
    {
        float velicina = 1.0f;


        string trenutniJezik =  PlayerPrefs.GetString("jezik",  "Engleski");
        aset = (TextAsset)Resources.Load("Lokalizacija/MiniIgrice/" + trenutniJezik);
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        doc.LoadXml(aset.ToString());
        XmlNode node = doc.FirstChild;
        velicina =  float.Parse(node.ChildNodes[arg].Attributes[0].Value.ToString(), CultureInfo.InvariantCulture);

        return velicina;
    }

}
