/*
 * Declares a repeatable assembly attribute taking one string, which its constructor ignores, with
 * missing-XML-comment warnings turned off around it.
 */
#pragma warning disable 1591

namespace vc.cppcli.attributes.be
{

    [global::System.AttributeUsage(global::System.AttributeTargets.Assembly, AllowMultiple=true)]
    internal  class CppInlineNamespaceAttribute
        : global::System.Attribute
    {    
        
        public CppInlineNamespaceAttribute( string A_0 )
        {
        }
    }
    
} 


#pragma warning restore 1591
