namespace DalsaNo.CommonControls.UI.HtmlRichTextBoxWindow.HtmlConverter
{
    /// <summary>
    /// Kinds of token the HTML reader yields. Each member's trailing comment shows the text it
    /// covers.
    /// </summary>
    internal enum HtmlTokenType
    {
        OpeningTagStart, // "<xxx" prefix of opening tag
        ClosingTagStart, // "</xxx" prefix of closing tag
        TagEnd, // ">" - common tag ending without closing tag
        EmptyTagEnd, // "/>" - empty tag ending
        EqualSign, // "="
        Name, // Identifier - any name consisting of english letters and digits and starting with english letter
        Atom, // any character except "<", ">", "=", """, "'" and whitespace
        Text, // "ajdlf asldk fal "dsl;fk" 'sdfsdfd''
        Comment, // "<!-- -->"
        EOF, // End of file
    }
}
