namespace DalsaNo.CommonControls.UI.HtmlRichTextBoxWindow.HtmlConverter
{
    // Summary description for HtmlTokenType.
    internal enum HtmlTokenType
    {
        /// <summary>
        /// Kinds of token the HTML reader yields. Each member's trailing comment shows the text it
        /// covers.
        /// </summary>
        OpeningTagStart, // "<աաա" prefix of opening tag
        ClosingTagStart, // "</աաա" prefix of closing tag
        TagEnd, // ">" - common tag ending without closing tag
        EmptyTagEnd, // "/>" - empty tag ending
        EqualSign, // "="
        Name, // Identifier - any name consisting of english letters and digits and starting with english letter
        Atom, // Aimposs any character except "<", ">", "=", """, "'" and whitespace
        Text, // "ajdlf asldk fal "dsl;fk" 'sdfsdfd''
        Comment, // "<!-- -->"
        EOF, // End of file
    }
}
