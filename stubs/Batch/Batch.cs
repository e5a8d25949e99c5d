// Stand-in for the offer plug-in (Batch), an offer service held like billing: it starts, and never
// redeems an offer by itself; only a test's own call to Unlock.Redeem raises the event.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Batch
{
	public class Config
	{
		public string AndroidAPIKey;
	}

	public class Feature
	{
		public string Reference, Value;
	}

	public class Resource
	{
		public string Reference;
		public int Quantity;
	}

	public class Offer
	{
		public Dictionary<string, string> AdditionalParameters = new Dictionary<string, string>();
		public List<Feature> Features = new List<Feature>();
		public List<Resource> Resources = new List<Resource>();
	}

	public class Unlock
	{
		public event Action<Offer> RedeemAutomaticOffer;

		/// <summary>For tests only: redeems an offer as the service would.</summary>
		internal void Redeem(Offer offer) { RedeemAutomaticOffer?.Invoke(offer); }
	}

	public class BatchPlugin : MonoBehaviour
	{
		public Unlock Unlock { get; } = new Unlock();

		public void StartPlugin(Config config) { Console.WriteLine("[Batch] started"); }
	}
}
