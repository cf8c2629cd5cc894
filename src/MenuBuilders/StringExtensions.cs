/*
 * Extension that turns free text into an identifier-style name; a null input throws at
 * _value.Length.
 */
namespace MenuBuilders
{
    public static class StringExtensions
    {
        /// <summary>
        /// Clean a string: removes spaces, dashes and underscores, capitalizes the first letter of each word
        /// and moves leading digits to the end.
        /// </summary>
        public static string Clean( this string _value )
        {
            string newString = string.Empty;

            // Starts true so the first kept character is uppercased.
            bool newWord = true;
            // Counts leading digits only; digits after a leading separator are never counted.
            int nbNumberInFirst = 0;

            for( int i = 0; i < _value.Length; i++ )
            {
                // Whether the previous character was a separator, or this is the first one, which
                // decides capitalization below.
                bool oldWord = newWord;
                newWord = false;

                if( _value[i] == ' ' || _value[i] == '-' || _value[i] == '_' )
                {
                    newWord = true;
                }
                else
                {
                    // Counting stops at the first letter or separator, because nbNumberInFirst
                    // then falls behind i and never catches up.
                    if( nbNumberInFirst == i )
                    {
                        if( _value[i] == '0'
                            || _value[i] == '1'
                            || _value[i] == '2'
                            || _value[i] == '3'
                            || _value[i] == '4'
                            || _value[i] == '5'
                            || _value[i] == '6'
                            || _value[i] == '7'
                            || _value[i] == '8'
                            || _value[i] == '9' )
                        {
                            nbNumberInFirst++;
                        }
                    }

                    if( oldWord )
                    {
                        // A letter right after the leading digits is not capitalized, since
                        // oldWord is false there.
                        newString += char.ToUpper( _value[i] );
                    }
                    else
                    {
                        newString += _value[i];
                    }
                }
            }

            // Move numbers from the first to the end of the string
            if( nbNumberInFirst > 0 )
            {
                // Example: "3d menu" builds "3dMenu" with one leading digit, giving "dMenu3";
                // "12ab" becomes "ab12".
                newString = newString.Substring( nbNumberInFirst, newString.Length - nbNumberInFirst ) + newString.Substring( 0, nbNumberInFirst );
            }

            return newString;
        }
    }
}
