using System;
using System.Globalization;
using System.Collections;

namespace com.pelvitia.xml.xbrl.util{
    /// <summary>
    /// Resource bundle, meta class for ResourceBundle class in the java library.
    /// </summary>
    public abstract class ResourceBundle{
        /// <summary>
        /// The Hashtable object for managing resource data.
        /// </summary>
        private System.Collections.Hashtable table;

        /// <summary>
        /// The Hashtable object for managing ResourceBundle objects.
        /// </summary>
        private static System.Collections.Hashtable resources = new Hashtable();

        /// <summary>
        /// Gets the resoutce data, i.e. the two-dimentional array with complete bundle name.
        /// </summary>
        protected internal abstract string[,] Contents { get; }

        /// <summary>
        /// Gets the instance of the subclass of the ResourceBundle class with
        /// the complete bundle name.
        /// </summary>
        /// <param name="classname">The complete bundle name.</param>
        /// <returns>The instance of the subclass of the ResourceBundle class.</returns>
        public static ResourceBundle getBundle(string classname){
            // Throws NullReferenceException, not ArgumentNullException, so callers catching the
            // latter will not see it.
            if (classname == null) {
                throw new NullReferenceException("classname parameter must not be null.");
            }

            // Only exactly "ja-JP" or neutral "ja" select the Japanese bundle; every other
            // culture, including other Japanese variants, gets the default one.
            if (System.Globalization.CultureInfo.CurrentCulture.Equals(new System.Globalization.CultureInfo("ja-JP"))
                ||System.Globalization.CultureInfo.CurrentCulture.Equals(new System.Globalization.CultureInfo("ja"))) {
                classname += "_ja";
            }

            ResourceBundle resourceBundleInstance = null;
            System.Type resourceBundleClass;
            // One lock guards the shared cache so two threads cannot build the same bundle twice
            // or write the Hashtable concurrently.
            lock (typeof(ResourceBundle)) {
                resourceBundleInstance = (ResourceBundle)resources[classname];
                if (resourceBundleInstance == null) {
                    // Type.GetType with a bare namespace-qualified name resolves only types in the
                    // calling assembly or mscorlib.
                    resourceBundleClass = Type.GetType(classname);
                    if (resourceBundleClass == null) {
                        throw new NullReferenceException(classname + " Class is not found.");
                    }

                    // The subclass needs a public parameterless constructor; otherwise
                    // GetConstructor returns null and Invoke throws.
                    resourceBundleInstance = resourceBundleClass.GetConstructor(Type.EmptyTypes).Invoke(null) as ResourceBundle;
                    if (resourceBundleInstance == null) {
                        throw new NullReferenceException(classname + " Class is not a Subclass for ResourceBundle Class.");
                    }

                    // When Contents is null, table stays null and every later getString throws.
                    if (resourceBundleInstance.Contents != null) {
                        // Contents.Length counts both columns, so the capacity is twice the row
                        // count.
                        resourceBundleInstance.table = new Hashtable(resourceBundleInstance.Contents.Length);
                        for (int i = 0; i < resourceBundleInstance.Contents.GetLength(0) ; i++) {
                            // Column 0 is the key and column 1 the text; a repeated key keeps the
                            // later row.
                            resourceBundleInstance.table[resourceBundleInstance.Contents[i,0]] = resourceBundleInstance.Contents[i,1];
                        }
                    }

                    // Cached under the suffixed name, so each language is built at most once per
                    // process.
                    resources[classname] = resourceBundleInstance;
                }
            }

            return resourceBundleInstance;
        }

        /// <summary>
        /// Gets the resourece stribg corresponding to the given key string.
        /// </summary>
        /// <param name="key">The key String.</param>
        /// <returns>The resource String corresponding to the key String.</returns>
        public string getString(string key){
            // An unknown key returns null rather than throwing.
            return (string)(table[key]);
        }
    }
}
