/*
 * Base for ports mounted on a card. The card supplies the controller and part of the display name.
 * The name is rebuilt on every read and can never be assigned.
 */
using System;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.CommonMath;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core;

namespace GaldaLor.Synergy.Model.Things
{
[Serializable]
public abstract class PhysicalPortBase : PortBase, IWantToRegisterIndexes
{
    public Card Card
    {
        get { return card; }
        // The change notification carries the previous card and fires only when the value actually
        // differs, so reassigning the same card raises nothing.
        set { var originalValue = card; card = value; if (!Equals(originalValue, value)) OnExtendedPropertyChanged("Card", originalValue); }
    }
    private Card card;
    public string PortIdentifier { get; set; }
    public override string Name
    {
        get
        {
			// With no card, the format "{1} (unattached)" ignores the "X" component, so a
			// PortIdentifier of e0a yields "e0a (unattached)".
			return string.Format(GetFormatString(), GetCardIdentifierComponent(), PortIdentifier);
        }
        set
        {
            throw new InvalidOperationException();
        }
    }
    private string GetFormatString()
    {
        if (Card == null)
        {
        	return "{1} (unattached)";
        }
        // When a card is attached, its controller chooses how the card and port parts are
        // combined.
        return Card.Controller.GetPortNameFormatString(this);
    }
    private string GetCardIdentifierComponent()
    {
        if (Card == null)
        {
            return "X";
        }
        return Card.GetCardIdentifierComponentForPortName();
    }

    public override bool IsPhysical { get { return true; }}
    public override IHaveCards Controller { get { return Card == null ? null : Card.Controller; }}
}
}
