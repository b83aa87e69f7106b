/*
 * Declares an assembly-only attribute that may be applied several times per assembly and holds no
 * fields.
 */
using System;

namespace vc.cppcli.attributes.al
{
    //namespace: http://stackoverflow.com/questions/9945912/best-way-to-control-namespace-with-assemblies-built-with-cpp-cli
    //http://stackoverflow.com/questions/17225096/adding-inline-keyword-to-namespace-declarations-by-ilmerge/28131055#28131055
    [global::System.AttributeUsage(global::System.AttributeTargets.Assembly, AllowMultiple = true)]
    class CppInlineNamespaceAttribute : global::System.Attribute
    {
        /// <summary>
        /// The string argument is discarded, so it survives only in the attribute's metadata.
        /// </summary>
        public CppInlineNamespaceAttribute(string _) { }
    }


}
