/*
 * Holds one plugin entry read from XML (EntityID, Filename, ClassName) and resolves it against an
 * Assembly that other code must assign after loading. GetPluginType looks up ClassName in that
 * assembly, logging and returning null on failure. Instance builds its value on first read and
 * caches it. The value is either an IProteusPlugin created through the type's parameterless
 * constructor, or the Type itself when the class lacks that interface. If Assembly is unset or the
 * type cannot be found, Instance returns null and caches nothing.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using System.Reflection;
using System.ComponentModel;

namespace BRAVEBEX.Proteus.Configuration
{
    public class Plugin
    {
        private Object gInstance;

        [Description("The name of the Global Value to use when referenceing it")]
        [XmlAttribute()]
        public String EntityID { get; set; }
        
        [Description("The name of the DLL file in the Plugin folder of the repository")]
        [XmlAttribute()]
        public String Filename { get; set; }

        [Description("The full name of the class to link to the EntityID")]
        [XmlAttribute()]
        public String ClassName { get; set; }

        [XmlIgnore()]
        public Assembly Assembly { get; set; }

        public Type GetPluginType()
        {
            try
            {
                if (Assembly != null)
                    return Assembly.GetType(this.ClassName, true);
                else
                    return null;
            }
            catch (Exception ex)
            {
                QA.Log.AddLogMessage(QA.LogInfoType.Error, "Unable to get type from Plugin:\r\n" + ex.ToString());
                return null;
            }
        }

        public Object Instance
        {
            get
            {
                // After the first value is cached, later changes to Assembly or ClassName no
                // longer affect Instance.
                if (gInstance == null && Assembly != null)
                {
                    Type lPluginType = GetPluginType();
                    if (lPluginType != null)
                    {
                        // The interface is matched by its simple name only. A matching type needs
                        // a public parameterless constructor for the Invoke call.
                        if (lPluginType.GetInterface(typeof(Proteus.Plugin.IProteusPlugin).Name) != null)
                        {
                            ConstructorInfo constructor = lPluginType.GetConstructor(System.Type.EmptyTypes);
                            Proteus.Plugin.IProteusPlugin lPlugin = (constructor.Invoke(null) as Proteus.Plugin.IProteusPlugin);
                            gInstance = lPlugin;
                        }
                        else
                            gInstance = lPluginType;
                    }
                }

                return gInstance;
            }
        }
    }
}
