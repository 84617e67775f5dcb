/*
 * Resolves XBRL entity references to local sources through a URIMap. resolveInputEntity tries
 * three kinds of mapping in order: one whose namespace equals the requested namespace, a
 * namespace-less one whose remote URI equals the decoded system id, and a namespace-less one whose
 * remote URI is a prefix of it. It returns null when none matches. Local URIs go through
 * getValidURI, falling back to the raw local URI when that yields null. Output entities are
 * written straight to the given system id.
 */
using System;
using System.IO;
using System.Collections.Generic;
using Pelvitia.XML.XBRL.Jaxp.Transform;
using Pelvitia.XML.XBRL.Jaxp.Transform.Stream;
using Pelvitia.XML.XBRL.XWand.Processor;

namespace ValvoVel.Dradatix.Xbrl.Session.Impl.Utils
{
	internal class URIMapEntityResolver : XBRLEntityResolver
	{
		private URIMap uriMap;

		public URIMapEntityResolver()
		{
			this.uriMap = new URIMap();
		}

		/// <summary>
		/// A null map clears all mappings; otherwise the resolver's own map is emptied and refilled
		/// from the input.
		/// </summary>
		public void setURIMap(URIMap inputURIMap)
		{
			if (inputURIMap == null)
			{
				inputURIMap = new URIMap();
			}

			this.uriMap.clear();
			this.uriMap.addAll(inputURIMap);
		}

		/// <summary>
		/// Hands out a new URIMap built from the held one, never the field itself.
		/// </summary>
		public URIMap getURIMap()
		{
			return new URIMap(this.uriMap);
		}

		/// <summary>
		/// Uri.ToString gives the unescaped form, so a %20 in the system id becomes a space before
		/// comparison with remote URIs. A relative or malformed system id throws UriFormatException
		/// out of resolveInputEntity.
		/// </summary>
		private static String decodeURI(String uri)
		{
			return new Uri(uri).ToString();
		}

		/// <summary>
		/// Returns null for null input, or when neither an absolute URI nor a full file path can be
		/// made from the value.
		/// </summary>
		private String getValidURI(String localURI)
		{
			String normalizedURI = null;
			if (localURI != null)
			{
				Boolean endsWithSeparator = localURI.EndsWith("/") || localURI.EndsWith(char.ToString(Path.DirectorySeparatorChar));
				Uri localUri = null;

				try
				{
					localUri = new Uri(localURI);
				}
				catch (UriFormatException)
				{
					// The value is not an absolute URI, so it is read as a file path resolved
					// against the current directory. If that also fails, the URI is left null.
					try
					{
						localUri = new Uri(Path.GetFullPath(localURI));
					}
					catch (Exception) { }
				}
				if (localUri != null)
				{
					normalizedURI = localUri.ToString();
					// Uri can append a trailing slash, for example to a bare scheme and host. It
					// is dropped unless the input ended in a separator, so prefix substitution
					// does not insert an extra slash.
					if (!endsWithSeparator && normalizedURI.EndsWith("/"))
					{
						normalizedURI = normalizedURI.Substring(0, normalizedURI.Length - 1);
					}
				}
			}
			return normalizedURI;
		}

		public Source resolveInputEntity(String nameSpace, String sysId)
		{
			IList<URIMap.URIMapInfo> uriMappings = this.uriMap.getMappings();
			if (nameSpace != null)
			{
				foreach (URIMap.URIMapInfo uriMapping in uriMappings)
				{
					String mappingNamespace = uriMapping.getNsURI();
					String mappingLocalURI = uriMapping.getLocalURI();
					if (mappingNamespace != null && mappingNamespace.Equals(nameSpace) && mappingLocalURI != null)
					{
						String validatedLocalURI = this.getValidURI(mappingLocalURI);
						return new StreamSource((validatedLocalURI != null) ? validatedLocalURI : mappingLocalURI);
					}
				}
			}
			if (sysId != null)
			{
				String decodedSysId = URIMapEntityResolver.decodeURI(sysId);

				foreach (URIMap.URIMapInfo uriMapping in uriMappings)
				{
					String mappingNamespace = uriMapping.getNsURI();
					String mappingLocalURI = uriMapping.getLocalURI();
					String mappingRemoteURI = uriMapping.getRemoteURI();
					if (mappingNamespace == null && mappingRemoteURI != null && mappingRemoteURI.Equals(decodedSysId) && mappingLocalURI != null)
					{
						String validatedLocalURI = this.getValidURI(mappingLocalURI);
						return new StreamSource((validatedLocalURI != null) ? validatedLocalURI : mappingLocalURI);
					}
				}
				// Prefix matches are checked in list order and the first one wins, not the
				// longest. For example, a 20-character remote prefix matched against a
				// 35-character system id appends the last 15 characters to the local URI.
				for (int i = 0; i < uriMappings.Count; i++)
                {
					URIMap.URIMapInfo uriMapping = uriMappings[i];
					String mappingNamespace = uriMapping.getNsURI();
					String mappingLocalURI = uriMapping.getLocalURI();
					String mappingRemoteURI = uriMapping.getRemoteURI();
					if (mappingNamespace == null && mappingRemoteURI != null && mappingLocalURI != null)
					{
						int mappingRemoteURILength = mappingRemoteURI.Length;
						if (decodedSysId.StartsWith(mappingRemoteURI))
						{
							String normalisedValidLocalURI = getValidURI(mappingLocalURI);
							String newSysId = ((normalisedValidLocalURI != null) ? normalisedValidLocalURI : mappingLocalURI) + decodedSysId.Substring(mappingRemoteURILength);
							return new StreamSource(newSysId);
						}
					}
				}
			}
			return null;
		}

		public Result resolveOutputEntity(String nameSpace, String sysId)
		{
			return new StreamResult(sysId);
		}
	}
} // end of namespace valvovel.dradatix.xbrl.session.impl.utils
