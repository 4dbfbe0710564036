// Stand-in for the WMI classes of System.Management, whose Mono build throws on GetInstances.
// A class's instances are read from <folder>/<ClassName>.json, a JSON array of objects, where
// the folder is named by the environment variable BELNELIX_WMI_DIR. A class without a file has
// no instances. The scope is not used: class names are taken as unique across namespaces.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json.Linq;

namespace System.Management
{
    public class ObjectGetOptions
    {
    }

    public class ManagementClass
    {
        private readonly string className;

        public ManagementClass(string path)
        {
            className = path;
        }

        public ManagementClass(string scope, string path, ObjectGetOptions options)
        {
            className = path;
        }

        public ManagementObjectCollection GetInstances()
        {
            var instances = new List<ManagementObject>();
            string file = Path.Combine(Environment.GetEnvironmentVariable("BELNELIX_WMI_DIR") ?? "", className + ".json");
            if (File.Exists(file))
            {
                foreach (JObject instance in JArray.Parse(File.ReadAllText(file)))
                {
                    instances.Add(new ManagementObject(instance));
                }
            }
            return new ManagementObjectCollection(instances);
        }
    }

    public class ManagementObjectCollection : IEnumerable
    {
        private readonly List<ManagementObject> instances;

        internal ManagementObjectCollection(List<ManagementObject> instances)
        {
            this.instances = instances;
        }

        public IEnumerator GetEnumerator()
        {
            return instances.GetEnumerator();
        }
    }

    public class ManagementObject
    {
        private readonly JObject properties;

        internal ManagementObject(JObject properties)
        {
            this.properties = properties;
        }

        /// <summary>
        /// The property's value, or null when the instance does not have it.
        /// </summary>
        public object this[string propertyName]
        {
            get { return (properties[propertyName] as JValue)?.Value; }
        }
    }
}
