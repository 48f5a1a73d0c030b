/*
 * Creates cards for a controller from a card row and attaches the ports decoded from that row. It
 * also checks whether a controller may take another instance of a card. Instances are counted by
 * matching description and compared with the MaxCards value in the storage system's bound
 * platform. FC and SAS ports are narrowed by whether the card row is marked as a target.
 */
namespace GaldaLor.Synergy.Model.Building
{
    using System.Linq;
    using GaldaLor.Synergy.CommonMath;
    using static GaldaLor.Synergy.Data.DM;
    using GaldaLor.Synergy.Model.Things;

    public static class CardBuilder
    {
        public static IPort MakeAndAttachPort(Card card, PortInformation info, bool targetPort)
        {
            PortType type = info.Type;
            // FC and SAS are narrowed to target or initiator roles (PortType has no Synergy flag,
            // which kept a port's declared type).
            {
                if (type.HasFlag(PortType.FibreChannel))
                {
                    // Any FC flag becomes FCTarget on a target card and FCInitiator otherwise.
                    type = targetPort ? PortType.FCTarget : PortType.FCInitiator;
                }

                if (type.HasFlag(PortType.SAS))
                {
                    type = targetPort ? PortType.SAS : PortType.SASInitiator;
                }
            }

            // The port class is chosen from the original info.Type, not the narrowed type; a type
            // that is neither Network nor Block creates nothing and returns null.
            if (info.Type.HasFlag(PortType.Network))
            {
                return new PhysicalNetworkPort { Type = type, PortIdentifier = info.Identifier, Card = card };
            }

            if (info.Type.HasFlag(PortType.Block))
            {
                return new PhysicalBlockPort { Type = type, PortIdentifier = info.Identifier, Card = card };
            }

            return null;
        }

        public static bool CanCreateNewCard(Controller controller, CardRow cardInfo)
        {
            try
            {
                // A NullReferenceException, e.g. from a missing bound platform, or an
                // InvalidOperationException, from First finding no binding for the card, both
                // count as room for another card.
                return controller.GetInstanceCountOfCard(cardInfo) < controller.GetMaxInstancesOfCard(cardInfo);
            }
            catch (System.NullReferenceException)
            {
                return true;
            }
            catch (System.InvalidOperationException)
            {
                return true;
            }
        }

        public static int GetMaxInstancesOfCard(this Controller controller, CardRow cardInfo)
        {
            // First throws InvalidOperationException when no binding has this CardId.
            return (from binding in controller.StorageSystem.BoundPlatformIfKnown.GetBoundPlatformOSCardRows()
                    where binding.CardId == cardInfo.CardId
                    select binding.MaxCards).First();
        }

        public static int GetInstanceCountOfCard(this Controller controller, CardRow cardInfo)
        {
            // Cards count as instances when their description equals the row's part description,
            // so rows sharing a description are counted together.
            return (from c in controller.Cards
                    where c.Description == cardInfo.PartDescription
                    select c).Count();
        }

        public static Card CreateNewCard(Controller controller, CardRow cardInfo, int slot)
        {
            // The card is created with no ports and is linked to the controller through its
            // Controller property.
            return new Card
                {
                    Description = cardInfo.PartDescription,
                    PartNumberMask = cardInfo.PartNumber,
                    Slot = slot,
                    Controller = controller
                };
        }

        public static Card CreateNewCardWithPorts(Controller controller, CardRow cardInfo, int slot)
        {
            var card = CreateNewCard(controller, cardInfo, slot);
            var portInfo = DecodesCardPortInformation.GetPortInformation(cardInfo);
            foreach (var info in portInfo)
            {
                // A null IsTarget counts as an initiator card.
                bool targetPort = !cardInfo.IsIsTargetNull() && cardInfo.IsTarget;
                // The returned port is not kept here, because it is linked to the card through its
                // Card property.
                MakeAndAttachPort(card, info, targetPort);
            }

            return card;
        }
    }
}
