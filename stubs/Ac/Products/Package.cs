// Replacement for the maker's Ac.Products: the product package of the add-in, read from the plain
// settings file Package.xml that ships beside the add-in (and this assembly).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Ac.Products
{
    public class PackageDefinition
    {
        public string Id { get; set; }
        public string VersionMajor { get; set; }
    }

    public class Package
    {
        public const string FileName = "Package.xml";

        public PackageDefinition Definition { get; set; } = new PackageDefinition();
        public string VersionMinor { get; set; }
        public string VersionBuild { get; set; }
        public ParameterList Parameters { get; set; } = new ParameterList();
        public List<Component> Components { get; set; } = new List<Component>();

        /// <summary>The settings file beside this assembly.</summary>
        public static string SettingsPath => Path.Combine(Path.GetDirectoryName(typeof(Package).Assembly.Location), FileName);

        /// <summary>Reads the package from its settings file; null when the file is missing or unreadable.</summary>
        public static Package Load()
        {
            try
            {
                XElement root = XDocument.Load(SettingsPath).Root;
                return new Package
                {
                    Definition = new PackageDefinition { Id = (string)root.Attribute("id"), VersionMajor = (string)root.Attribute("versionMajor") },
                    VersionMinor = (string)root.Attribute("versionMinor"),
                    VersionBuild = (string)root.Attribute("versionBuild"),
                    Parameters = ReadParameters(root),
                    Components = root.Elements("component").Select(c => new Component
                    {
                        Definition = new ComponentDefinition { Id = (string)c.Attribute("id") },
                        DisplayName = (string)c.Attribute("displayName"),
                        Parameters = ReadParameters(c)
                    }).ToList()
                };
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static ParameterList ReadParameters(XElement node)
        {
            var list = new ParameterList();
            list.AddRange(node.Elements("parameter").Select(p => new Parameter { Key = (string)p.Attribute("key"), Value = (string)p.Attribute("value") }));
            return list;
        }
    }
}
