/*
 * Checks that a controller holds no more cards of one part-number mask than its bound platform
 * allows. Cards are reduced to one representative per mask. For each mask, the controller's count
 * of cards with that mask is compared with the MaxCards of the first matching platform card row.
 * Both helpers are public and static, so they can be called without a validator instance.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using static GaldaLor.Synergy.Data.DM;

namespace GaldaLor.Synergy.Model.Validation.Validators
{
    public class CardCountIsWithinLimit : ValidatesSpecificProperty<Controller, string>
    {
        public override string PropertyName { get { return "Name"; } }

        protected override void ValidateProperty(string description)
        {
            var cardsOfController = GetValueAndAddTargets(CurrentPart, c => c.Cards);
            var controller = CurrentPart;

            BoundPlatformOSRow boundPlatform = controller.StorageSystem.BoundPlatformIfKnown;
            // Grouping by mask and keeping the first card checks each mask once, so three cards
            // with mask X against a MaxCards of 2 give a single error, "instance count 3 exceeds
            // 2".
            IEnumerable<Card> differentCards = cardsOfController.GroupBy(c => c.PartNumberMask).Select(g => g.First());
            
            foreach(Card card in differentCards)
            {
                int currentInstances = GetInstanceCountOfCard(controller, card);
                int notToExceed = GetMaxInstancesOfCard(controller, card);
                if (currentInstances > notToExceed)
                {
                    AddMaxExceededError(currentInstances, notToExceed, boundPlatform, card);
                }
            }
        }

        public static int GetMaxInstancesOfCard(Controller controller, Card card)
        {
            BoundPlatformOSRow boundPlatform = controller.StorageSystem.BoundPlatformIfKnown;
            if (boundPlatform == null)
            {
                // Without a bound platform there is no limit and no count can exceed it, which is
                // also why the error builder below never receives a null platform.
                return Int32.MaxValue;
            }
            IEnumerable<BoundPlatformOSCardRow> cardContext =
                boundPlatform.GetBoundPlatformOSCardRows().Where(binding => binding.CardRow.PartNumber == card.PartNumberMask);
            if(cardContext != null && cardContext.Count() > 0)
			{
                int max = cardContext.First().MaxCards;
                return max;
			}
            return Int32.MaxValue;
        }

        public static int GetInstanceCountOfCard(Controller controller, Card card)
        {
            int count = 
                controller.Cards.Where(c => c.PartNumberMask == card.PartNumberMask).Count();
            return count;
        }
        
        void AddMaxExceededError(int current, int max, BoundPlatformOSRow boundPlatform, Card card)
        {
            string errorMessage =
                   String.Format("card {0} instance count {1} exceeds {2} in {3}", card.PartNumberMask, current, max, boundPlatform.PlatformModel);
            Add.Error(errorMessage);
        }
    }
}
