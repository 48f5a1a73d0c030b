using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.CommonMath.Units;
using GaldaLor.Synergy.Data;
using CardRow = GaldaLor.Synergy.Data.DM.CardRow;
using BoundPlatformOSCardRow = GaldaLor.Synergy.Data.DM.BoundPlatformOSCardRow;
using BoundPlatformOSRow = GaldaLor.Synergy.Data.DM.BoundPlatformOSRow;

namespace GaldaLor.Synergy.CommonMath
{
	/// <summary>
	/// A singleton for getting access to bindings of cards to OSes.  It is mostly an index to save time later.
	/// </summary>
	public class CardCompatibilityIndex
	{
		private readonly Dictionary<string, CardRow> cardRowsByPartNumber;
		private readonly Dictionary<int, CardRow> cardRowsById;
		private readonly Dictionary<int, Dictionary<int, Dictionary<int, BoundPlatformOSCardRow>>> bindings;

		public static CardCompatibilityIndex DefaultInstance { get; private set; }

		/// <summary>
		/// Loading the data manager happens on first use of the type; a failure here makes the type
		/// unusable.
		/// </summary>
		static CardCompatibilityIndex()
		{
			DM data = LazyDataManagerLoader.DataManager;
			DefaultInstance = new CardCompatibilityIndex(data);
		}

		public CardCompatibilityIndex(DM data)
		{
			// ToDictionary throws on duplicate part numbers or card ids, so the card table must
			// hold them unique.
			cardRowsByPartNumber = data.Card.ToDictionary(card => card.PartNumber);
			cardRowsById = data.Card.ToDictionary(card => card.CardId);

			// Each platform OS and card pair may hold one binding per card category; a later row
			// with the same category replaces an earlier one.
			bindings = new Dictionary<int, Dictionary<int, Dictionary<int, BoundPlatformOSCardRow>>>(); // 0: platformOS, 1: CardId, 2: CategoryId
			foreach (BoundPlatformOSCardRow binding in data.BoundPlatformOSCard)
			{
				Dictionary<int, Dictionary<int, BoundPlatformOSCardRow>> idToSubdictionary =
					GetWithDefault(bindings, binding.BoundPlatformOSId, () => new Dictionary<int, Dictionary<int, BoundPlatformOSCardRow>>());
				Dictionary<int, BoundPlatformOSCardRow> bindingById = GetWithDefault(idToSubdictionary,
					binding.CardId, () => new Dictionary<int, BoundPlatformOSCardRow>());
				bindingById[binding.CardCategoryId] = binding;
			}
		}

		/// <returns>The card row casefully matching the specified partNumber.  Throws a
		/// KeyNotFoundException if no card with that part number is on file.</returns>
		public CardRow this[string partNumber]
		{
			// Lookup is case-sensitive and throws KeyNotFoundException for an unknown part number.
			get { return cardRowsByPartNumber[partNumber]; }
		}

		/// <summary>
		/// Looks up a card by its exact part number without failing when it is not on file.
		/// </summary>
		/// <param name="partNumber">The part number to look up.</param>
		/// <returns>The card row for that part number that was entered, or null if not found.</returns>
		public CardRow GetCardOrDefault(string partNumber)
		{
			try
			{
				return this[partNumber];
			}
			catch (KeyNotFoundException)
			{
				return null;
			}
		}

		/// <summary>
		///  Some lookups truncate the part number, or otherwise create masks over the
		/// part number.  This allows the entire system to do a lookup on the partial name, and not fail.
		/// </summary>
		/// <param name="partNumber">The start of a partial to see what part number starts with it.</param>
		/// <returns>The card row whose part number starts with the entered text, or null if not found.</returns>
		public CardRow GetCardStartsWithPartNumberMask(string partNumber)
		{
			try
			{
				// Returns the first match in dictionary order when several part numbers share the
				// prefix. With no match, FirstOrDefault gives a default pair whose Value is null,
				// so null is returned without reaching the catch.
				return cardRowsByPartNumber.Where(keyValuePair => keyValuePair.Value.PartNumber.StartsWith(partNumber))
					.FirstOrDefault().Value;
			}
			catch (KeyNotFoundException)
			{
				return null;
			}
		}

		public IEnumerable<CardRow> GetSupportedCards(BoundPlatformOSRow boundPlatformInfo)
		{
			if (bindings.ContainsKey(boundPlatformInfo.BoundPlatformOSId))
			{
				// Each card appears once even when bound under several categories, because the
				// keys are card ids.
				return bindings[boundPlatformInfo.BoundPlatformOSId].Keys.Select(id => cardRowsById[id]);
			}
			return Enumerable.Empty<CardRow>();
		}

		public IEnumerable<BoundPlatformOSCardRow> GetCardBindings(BoundPlatformOSRow boundPlatformInfo)
		{
			if (bindings.ContainsKey(boundPlatformInfo.BoundPlatformOSId))
			{
				// Flattens every category binding of every card, so a card can appear more than
				// once.
				return bindings[boundPlatformInfo.BoundPlatformOSId].Values
					.SelectMany(catIdToBindingMap => catIdToBindingMap.Values);
			}
			return Enumerable.Empty<BoundPlatformOSCardRow>();
		}

		public IEnumerable<BoundPlatformOSCardRow> GetBindings(BoundPlatformOSRow boundPlatformInfo, CardRow cardInfo)
		{
			if (bindings.ContainsKey(boundPlatformInfo.BoundPlatformOSId))
			{
				Dictionary<int,
					Dictionary<int, BoundPlatformOSCardRow>> cardIdToBindings = bindings[boundPlatformInfo.BoundPlatformOSId];
				if (cardIdToBindings.ContainsKey(cardInfo.CardId))
				{
					return cardIdToBindings[cardInfo.CardId].Values;
				}
			}
			return Enumerable.Empty<BoundPlatformOSCardRow>();
		}

		private static TValue GetWithDefault<TKey, TValue>(Dictionary<TKey, TValue> dictionary, TKey key,
			Func<TValue> newValueCreator)
		{
			if (dictionary.ContainsKey(key))
			{
				return dictionary[key];
			}
			TValue newValue = newValueCreator();
			dictionary[key] = newValue;
			return newValue;
		}
	}
}
