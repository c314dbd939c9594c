// Stand-in for the product's string decoder, which is not part of this source.
// By the product's rule no working decoder is written: every hidden string is handed back unchanged.
namespace AutoComplete
{
    static class TextDecoder
    {
        public static string Decode(string text)
        {
            return text;
        }

        public static string kz(string text)
        {
            return Decode(text);
        }
    }
}
