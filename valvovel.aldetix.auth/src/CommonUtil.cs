using System;
using System.Diagnostics;
using System.Reflection;
using System.Text.RegularExpressions;

namespace valvovel.aldetix.auth
{
    /// <summary>
    /// Utility class for trace method signature.
    /// This need to be internal, otherwise the static methods will produce confusion, by producing
    /// call from this class instead of the actual caller.
    /// </summary>
    internal static class CommonUtil
    {
        /// <summary>
        /// Current Method information with parameters.
        /// </summary>
        /// <returns>Fully qualified method signature.</returns>
        public static string MethodName()
        {
            var stackTrace = new StackTrace();
            MethodBase methodInfo = null;
            string fqMethodName = "Unknown method";

            // Walks outward from this frame and stops at the first named method declared in this
            // library outside the helper and tracer classes; if none matches, the outermost frame
            // is used.
            foreach (var frame in stackTrace.GetFrames())
            {
                methodInfo = frame.GetMethod();
                // Names starting with "<" are generated for lambdas and iterators, which would not
                // name the real caller.
                if (!methodInfo.Name.StartsWith("<"))
                {
                    // DeclaringType can be null for global methods, in which case this throws.
                    string fqCI = methodInfo.DeclaringType.FullName;
                    if ((fqCI.Contains("valvovel.aldetix") && !fqCI.Contains("CommonUtil") && !fqCI.Contains("Tracer")))
                    {
                        break;
                    }
                }
            }
            
            string sParams = string.Empty;

            if (methodInfo != null)
            {
                string declName;
                string[] tks;
                ConstructorInfo ci;

                if (methodInfo is MethodInfo)
                {
                    declName = methodInfo.DeclaringType.FullName;
                    fqMethodName = methodInfo.ToString();
                    tks = fqMethodName.Split(new[] { ' ' });
                    
                    // ToString gives the return type first, so the first token keeps that and the
                    // rest is rebuilt with the full declaring type name.
                    fqMethodName = tks[0] + ' ' + declName + '.' + methodInfo.Name + "()";
                }
                else if (methodInfo is ConstructorInfo)
                {
                    ci = (ConstructorInfo)methodInfo;
                    fqMethodName = ci.DeclaringType + "()";
                }

                var _params = methodInfo.GetParameters();
                foreach (var param in _params)
                {
                    sParams += param.ToString() + ", ";
                }
                if (_params.Length > 0)
                {
                    // Drops the trailing ", " left after the last parameter.
                    sParams = sParams.Substring(0, sParams.Length - 2);
                }
            }

            
            // Puts the parameter list into the first parenthesised group, which is the empty "()"
            // appended above.
            fqMethodName = Regex.Replace(fqMethodName, @"\(.*?\)", "(" + sParams + ")");
            // Strips the library's own namespace prefix to shorten trace output.
            fqMethodName = Regex.Replace(fqMethodName, "au\\.dormezo\\.aldetix\\.auth\\.", "");

            return fqMethodName;
        }

        /// <summary>
        /// Return the class type representation based on the interface supplied; 
        /// and based on the defaults if these are not given.
        /// </summary>
        /// <param name="typename">
        /// The requested class type/interface or typename (fully qualified) or
        /// either typename, assemblyname or both.
        /// </param>
        /// <param name="defaultClassname">The default class to be used if the class isn't defined.</param>
        /// <param name="defaultAssemblyname">The default assembly to be used if the assembly isn't defined.</param>
        /// <returns>The class type representation, null if not found or no reflection.</returns>
        public static Type GetClassObject(
            string typename, string defaultClassname, string defaultAssemblyname)
        {
            // Ensure we have the default typenames when we have none
            if (string.IsNullOrEmpty(typename))
            {
                // If the default class name is also null, the Split below throws.
                typename = defaultClassname;
            }
            // Accepts "Class" or "Class, Assembly"; anything after a second comma, such as version
            // or culture, is ignored.
            var nametokens = typename.Split(new char[] { ',' });

            string classname = nametokens[0];
            if (string.IsNullOrEmpty(classname))
            {
                classname = defaultClassname;
            }

            string assemblyname = nametokens.Length > 1 ? nametokens[1].Trim() : string.Empty;
            if (string.IsNullOrEmpty(assemblyname))
            {
                assemblyname = defaultAssemblyname;
            }

            // Throws rather than returning null when the assembly cannot be found, so the null
            // branch is not the usual failure path.
            Assembly assembly = Assembly.Load(assemblyname);

            if (assembly != null)
            {
                // Returns null when the class name is not found in the assembly.
                return assembly.GetType(classname);
            }
            else
            {
                return null;
            }
        }
    }
}
