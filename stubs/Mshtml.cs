/*
 * Stand-in for the COM interop namespace mshtml, which no package registry serves and Mono cannot
 * load. WebSpace.cs only imports the namespace; nothing in it is called.
 */
namespace mshtml
{
    public interface IHTMLDocument2
    {
    }
}
