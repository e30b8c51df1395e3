/// <summary>
/// Flags shared with the rest of the game.
/// </summary>
public class Konstante {

    // True while an ad overlay shows; there is no ad service here, so it stays false.
    public static bool Chartboost = false;
    // Set when the coloring pages are left to open the shop.
    public static bool upaliShopIzBojanke = false;
    public static bool muzika = true;
}
