// Stand-in for the outside licensing library (product 5377 is the program, the voice add-ons have
// their own ids). It always refuses: every product needs activation with no time left, activation
// fails, removing a licence does nothing, no update is offered, and the product page and
// information calls give empty values.
namespace A
{
    public static class JS
    {
        // The licence state of a product, with the licensee and the minutes left.
        public static WS G(int productId, ref string licensedTo, ref int minutesLeft)
        {
            licensedTo = string.Empty;
            minutesLeft = 0;
            return WS.ETO;
        }

        // Activation.
        public static bool G(int productId, string text, string productName, object owner)
        {
            return false;
        }

        // Removes the licence of a product.
        public static void U(int productId)
        {
        }

        // Information on the installation, for the support links.
        public static bool Z(int productId, ref int infoNumber, ref string infoText)
        {
            infoNumber = 0;
            infoText = string.Empty;
            return false;
        }

        // The update check.
        public static bool G(int productId, string version, ref string newVersion, ref string title, ref string details)
        {
            return false;
        }

        // The product page.
        public static string J(int productId)
        {
            return string.Empty;
        }
    }
}
