/*
 * Keeps an ordered list of namespace, remote and local URI triples, with every public method
 * synchronized on the map instance. Entries are added one at a time or copied in bulk from another
 * map, and readers get a copy rather than the live list.
 */
using System;
using System.Collections.Generic;

namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Utils {
    class URIMap {
        /// <summary>
        /// Immutable triple whose fields are set only by the constructor, so one instance can be
        /// shared between maps.
        /// </summary>
        public class URIMapInfo {
            private string nsURI;

            private string remoteURI;

            private string localURI;

            public URIMapInfo(string nsURI, string remoteURI, string localURI) {
                this.nsURI = nsURI;
                this.remoteURI = remoteURI;
                this.localURI = localURI;
            }

            public string getNsURI() {
                return nsURI;
            }

            public string getRemoteURI() {
                return remoteURI;
            }

            public string getLocalURI() {
                return localURI;
            }
        }

        /// <summary>
        /// Insertion order is kept and duplicates are allowed; nothing checks whether a triple is
        /// already present.
        /// </summary>
        private List<URIMapInfo> uriMapList = new List<URIMapInfo>();

        internal URIMap() {
        }

        /// <summary>
        /// Copies the entry references, not the entries themselves; a null source gives an empty
        /// map.
        /// </summary>
        internal URIMap(URIMap uriMap) {
            addAll(uriMap);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public int getSize() {
            return uriMapList.Count;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void addAll(URIMap uriMap) {
            if (uriMap != null) {
                IList<URIMapInfo> mapList = uriMap.getMappings();

                foreach (URIMapInfo uriMapInfo in mapList) {
                    uriMapList.Add(uriMapInfo);
                }
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void addURIMap(string nsURI, string remoteURI, string localURI) {
            // Drops a mapping that has no namespace and maps a location to itself, e.g. (null,
            // a.xsd, a.xsd); the same pair with a namespace URI is kept.
            if (nsURI == null && remoteURI != null && remoteURI.Equals(localURI)) {
                return;
            }
            uriMapList.Add(new URIMapInfo(nsURI, remoteURI, localURI));
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void addURIMap(URIMapInfo uriMapInfo) {
            // A null argument is ignored; otherwise the same skip rule as the string overload
            // applies.
            if (uriMapInfo != null) {
                string remoteURI = uriMapInfo.getRemoteURI();
                if (uriMapInfo.getNsURI() == null && remoteURI != null && remoteURI.Equals(uriMapInfo.getLocalURI())) {
                    return;
                }
                uriMapList.Add(uriMapInfo);
            }
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public void clear() {
            uriMapList.Clear();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
        public IList<URIMapInfo> getMappings() {
            // Returns a read-only snapshot taken under the lock, so callers (addAll, even on this
            // map itself) can enumerate it while other threads add or clear entries.
            return new List<URIMapInfo>(uriMapList).AsReadOnly();
        }
    }
}
