using System.Xml.Serialization;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Standardization;
using PostSharp.Aspects;
using GaldaLor.Synergy.Core.Messages.Equal;
using GaldaLor.Synergy.Data.RM;
using GaldaLor.Standardization;
using PostSharp.Reflection;
using GaldaLor.Synergy.Core.Messages;
using GaldaLor.Synergy.Core.Messages.AccessAssertion;
using GaldaLor.Synergy.Core.Messages.SaveNotification;
using GaldaLor.Synergy.Core.Messages.Validation;

namespace GaldaLor.Synergy.Model.Things
{
    public partial class CronJob
    {
    }
}
