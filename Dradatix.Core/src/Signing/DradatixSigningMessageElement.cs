/*
 * Reads a behavior extension section with a url, timeToLive (0–1440, default 30), keySize
 * (128–1024, default 512) and a claims list. It turns these into a
 * DradatixSigningMessageBehaviour.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.ServiceModel.Dispatcher;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;


namespace Dradatix.Core.Signing
{
	public class DradatixSigningMessageElement : BehaviorExtensionElement
	{
		[ConfigurationProperty("url", IsRequired = true, IsKey = true)]
		public string Url
		{
			get { return this["url"] as string; }
			set { this["url"] = value; }
		}

		[ConfigurationProperty("timeToLive", IsRequired = true, IsKey = true, DefaultValue=30)]
		[IntegerValidator(MinValue=0, MaxValue=1440, ExcludeRange=false)]
		public int TimeToLive
		{
			get { return (int)this["timeToLive"]; }
			set { this["timeToLive"] = value; }
		}

		[ConfigurationProperty("keySize", IsRequired = true, IsKey = true, DefaultValue=512)]
		[IntegerValidator(MinValue = 128, MaxValue = 1024, ExcludeRange = false)]
		public int KeySize
		{
			get { return (int)this["keySize"]; }
			set { this["keySize"] = value; }
		}

		/// <summary>
		/// The claims list uses "claim", "remove" and "clear" child tags, which ClaimsCollection
		/// handles.
		/// </summary>
		[ConfigurationProperty("claims",
			IsRequired = true,
			IsDefaultCollection = false)]
		[ConfigurationCollection(typeof(ClaimsCollection),
			AddItemName = "claim",
			ClearItemsName = "clear",
			RemoveItemName = "remove")]

		public ClaimsCollection Claims
		{
			get
			{
				return (ClaimsCollection) this["claims"];
			}
		}

		public override Type BehaviorType
		{
			get { return typeof(DradatixSigningMessageBehaviour); }
		}

		protected override object CreateBehavior()
		{
			// Copies claim values in configuration order, so "a" then "b" becomes the list ["a",
			// "b"].
			List<string> claims = new List<string>();
			for(int i = 0; i < Claims.Count; i++)
				claims.Add(Claims[i].Value);

			// A url that is not a valid absolute URI makes the Uri constructor throw here, when
			// the behavior is created.
			return new DradatixSigningMessageBehaviour(new Uri(Url), KeySize, TimeToLive, claims);
		}
	}
}
