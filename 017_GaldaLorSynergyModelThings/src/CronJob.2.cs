using System.Xml.Serialization;
using GaldaLor.Synergy.Core.ModelSupport;
using PostSharp.Aspects;
using PostSharp.Reflection;

namespace GaldaLor.Synergy.Model.Things
{
    public partial class CronJob
    {
    }
}
