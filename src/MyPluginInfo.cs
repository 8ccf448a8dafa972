/*
 * Holds the plugin GUID, name and version as constants, with the same values as the BepInPlugin
 * attribute, and declares IgnoresAccessChecksToAttribute for assembly-level use.
 */
using System;
using System.Runtime.CompilerServices;

namespace Thule_Scrap
{
    public static  class MyPluginInfo
{
    public const string PLUGIN_GUID = "Nordwind.Thule_Scrap";
    public const string PLUGIN_NAME = "Thule_Scrap";
    public const string PLUGIN_VERSION = "0.3.0";
}
}

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    internal sealed class IgnoresAccessChecksToAttribute : Attribute
    {
        /// <summary>
        /// The constructor stores nothing; only the attribute's presence and its argument matter.
        /// </summary>
        public IgnoresAccessChecksToAttribute(string assemblyName)
        {
        }
    }
}
