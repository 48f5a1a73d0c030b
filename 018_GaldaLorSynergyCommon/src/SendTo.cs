/*
 * Turns any model into a JSON string and hands it to the send-to provider given to the
 * constructor, with the OAuth client id from resources, the caller's credentials and any earlier
 * receipt. Scenario models get a hand-built document of their storage systems, other objects go
 * through Json.NET's default serializer, and null becomes an empty string.
 */
using GaldaLor.Synergy.BootStrap;
using GaldaLor.Synergy.Common.Model;
using GaldaLor.Synergy.Common.Providers;
using GaldaLor.Synergy.Common.Properties;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using GaldaLor.Synergy.Model.Things;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System.Management;

namespace GaldaLor.Synergy.Common
{
    public class SendTo
    {
        #region Private Members

        /// <summary>
        /// Set by the constructor and dereferenced by Push without a null check, so a provider must
        /// be supplied.
        /// </summary>
        private IProvideModelSendTo provider = null;

        #endregion

        #region ctor

        public SendTo(IProvideModelSendTo sendToProvider)
        {
            provider = sendToProvider;
        }

        #endregion

        #region Public Methods

        /// <summary>
        /// Returns the provider's receipt as is; the traces only log the provider name, the Posted
        /// flag and the receipt message.
        /// </summary>
        public SendToReceipt Push(object model, ApplicationCredentials credentials, SendToReceipt previousReceipt)
        {
            Trace(string.Format("Sendto with {0} provider.", provider.ProviderName));

            // serialize object to json
            string jModel = SerializeAnyObject(model);

            // call model provider to send
            SendToReceipt receipt = provider.Send(jModel, Resource.OAUTH_CLIENT_ID, credentials,previousReceipt);

            Trace(string.Format("Sendto result: {0} from provider {1}. More Detail: {2}", receipt.Posted, provider.ProviderName, receipt.Message));

            return receipt;
        }

        #endregion

        #region Private Methods - Serialize

        private string SerializeAnyObject(object model)
        {
            if (model != null)
            {
                // Tested before the generic branch so scenario models get the custom "solution"
                // layout instead of Json.NET's default member-by-member output.
                if (model is ScenarioModel)
                {
                    Trace("Preparing to send scenario model, serializing..");
                    ScenarioModel scenarioModel = (ScenarioModel)model;
                    return SerializeScenarioModel(scenarioModel);
                }
                else
                { 
                    Trace("Preparing to send generic object, serializing..");
                    return JsonConvert.SerializeObject(model);
                }
            }
            else
            {
                return string.Empty;
            }
        }

        /// <summary>
        /// Produces {"_type":"solution","hagroups":[...]} with one element per storage system in
        /// enumeration order; with no systems the result is {"_type":"solution","hagroups":[]}.
        /// </summary>
        private string SerializeScenarioModel(ScenarioModel scenarioModel)
        {
            if (scenarioModel != null)
            {
                // build out the header of the json
                JObject outer = new JObject();
                outer.Add(new JProperty("_type", "solution"));

                // insert array of systems
                JArray arrayOfSystems = new JArray();
                outer.Add(new JProperty("hagroups", arrayOfSystems));

                // cast storage systems
                foreach (StorageSystem system in scenarioModel.StorageSystems)
                {
                    // grab easy json-able object
                    JsonObject systemJsonObject = new JsonObject();
                    // Each system writes its state into a fresh JsonObject; that text is parsed
                    // back by Json.NET so it nests in the array as JSON, not as an escaped string.
                    system.SaveStateToJsonObject(systemJsonObject, null);

                    // never null
                    if (systemJsonObject != null)
                    {
                        // append the modified json object into our larger array
                        arrayOfSystems.Add(JsonConvert.DeserializeObject(systemJsonObject.ToString()));
                    }
                }

                // serialize to json string (no formatting)
                return outer.ToString(Formatting.None);
            }
            else
            {
                return string.Empty;
            }
        }

        #endregion

        #region Private Methods - Utility

        /// <summary>
        /// Utility method to make tracing convenient.
        /// </summary>
        /// <param name="data"></param>
        private void Trace(string data)
        {
            Tracing.Instance.Trace(data, "GaldaLor.Synergy.Common.Credentials", Tracing.TraceLevel.ALL);
        }

        #endregion

    }
}
