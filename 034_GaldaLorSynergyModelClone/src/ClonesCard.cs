/*
 * Copies a Card into a new Card within a shared CloneContext. GetResult builds the copy with its
 * scalar fields and fresh ports. Wire later points the copy's Controller at the clone of the
 * source's controller. ExtendsCard offers a public entry that runs a whole copy-and-wire pass, and
 * an internal one for copying a card as part of a larger graph.
 */
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Model.Clone
{
    public class ClonesCard : Clones
    {
        public ClonesCard(Card source, CloneContext context = null) : base(source, context)
        {
        }

        private Card Source
        {
            get { return (Card)CloneSource; }
        }


        private Card Destination
        {
            get { return (Card)CloneDestination; }
        }

        public Card GetResult()
        {
            // The copy goes into CloneDestination so that Destination and the later Wire act on
            // it; Controller stays unset until Wire runs.
            CloneDestination = CopyOneCard(Source);
            return Destination;
        }

        private Card CopyOneCard(Card card)
        {
            Card toCard = new Card()
            {
                Model = card.Model,
                Description = card.Description,
                PartNumberMask = card.PartNumberMask,
                Slot = card.Slot,
            };

            // Each new port carries only its Type from the source, and is tied to the new card
            // through its Card property.
            foreach (PhysicalPortBase port in card.Ports)
            {
                PhysicalPortBase clonedPort = MakePort(port);
                // MakePort returns null for a port type that is neither block nor network;
                // such ports are not copied.
                if (clonedPort != null)
                {
                    clonedPort.Card = toCard;
                }
            }

            return toCard;
        }

        internal override void Wire()
        {
            Destination.Controller = (IHaveCards)CloneContext.ResolveCloneParent(Source.Controller);
        }


        /// <summary>
        /// Block is tested before Network, so a Type holding both flags, for example Block |
        /// Network, becomes a PhysicalBlockPort.
        /// </summary>
        private static PhysicalPortBase MakePort(PhysicalPortBase sourcePort)
        {
            if (sourcePort.Type.HasFlag(PortType.Block))
            {
                return new PhysicalBlockPort()
                {
                    Type = sourcePort.Type,
                };
            }
            if (sourcePort.Type.HasFlag(PortType.Network))
            {
                return new PhysicalNetworkPort()
                {
                    Type = sourcePort.Type,
                };
            }
            return null;
        }

    }


    public static class ExtendsCard
    {
        public static Card Clone(this Card source)
        {
            CloneContext context = new CloneContext();
            Card result = Clone(source, context);
            // Wire runs only after the copy returns, so parent links are resolved once the copying
            // is finished.
            context.Wire();
            return result;
        }

        internal static Card Clone(this Card source, CloneContext context = null)
        {
            // A card reached twice in one pass yields its first copy. AddCloned runs after
            // GetResult, so anything cloned inside GetResult is registered before the card.
            if (context.CheckAlreadyCloned(source))
            {
                return (Card)context.GetClonedObject(source);
            }

            ClonesCard clone = new ClonesCard(source, context);
            Card result = clone.GetResult();
            context.AddCloned(source, clone);
            return result;
        }
    }
}
