/*
 * Loads a message-of-the-day XML feed, keeps the messages meant for this application, and pages
 * through them in a dialog that can hold the user until required messages are acknowledged. The
 * constructor wires the commands and then loads, and loading fills and orders the message list and
 * shows the first page. Each page change or acknowledgement recomputes button states, instructions
 * and the close permission together. Progress is stored in two settings, the highest acknowledged
 * required id and the highest optional id, and the next load reads them to decide which messages
 * count as new.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GaldaLor.Synergy.Core.Interfaces;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ViewModelSupport;
using System.Windows;
using GaldaLor.Synergy.Common;
using GaldaLor.Synergy.BootStrap;

namespace GaldaLor.Synergy.MyPortfolio.Interface.ViewModel
{
    [AutoNotifyPropertyChanged]
    public partial class MessageOfTheDayViewModel
    {
        /// <summary>
        /// Settings sentinels: -2 means no acknowledged id has ever been stored, and -1 is written
        /// once a page has been shown so the value is no longer uninitialized.
        /// </summary>
        private const int UninitializedInt = -2;
        private const int NullInt = -1;
        /// <summary>
        /// Both feed addresses are built from the configured web host when the instance is created,
        /// before the constructor body runs.
        /// </summary>
        string productionLocation = String.Format("http://{0}/motd/SynergyMessageOfTheDay.xml", FrameworkUtil.Instance.SynergyWebIp);
        string developmentLocation = String.Format("http://{0}/motd/SynergyMessageOfTheDayDev.xml", FrameworkUtil.Instance.SynergyWebIp);

        private List<MOTD> messages;
        private List<String> registeredAppIds;
        private System.Int32 currentPageIndex;
        private System.Boolean newMessageExists;
        private System.Int32 lastAcknowledgedId;
        private System.Int32 lastOptionalId;
        private System.Boolean isConnected;
        private System.String instructions;
        private System.String devDebug;
        private System.Windows.Visibility isDevVisible;
        private System.Uri uri;
        private System.Boolean isAcknowledgeEnabled;
        private System.Windows.Visibility isAcknowledgeVisible;
        private System.Boolean isPreviousEnabled;
        private System.Boolean isNextEnabled;
        private System.Boolean isCloseEnabled;
        /// <summary>
        /// One feed entry; CompareTo orders entries by subtracting ids.
        /// </summary>
        private class MOTD : IComparable
        {
            private string url;

            public string Url
            {
                get { return url; }
                set { url = value; }
            }

            private int id;

            public int Id
            {
                get { return id; }
                set { id = value; }
            }

            private bool acknowledge;

            public bool Acknowledge
            {
                get { return acknowledge; }
                set { acknowledge = value; }
            }

            #region IComparable Members

            public int CompareTo(object obj)
            {
                MOTD motd = obj as MOTD;

                return this.id - motd.id;
            }

            #endregion
        }

        /// <summary>
        /// The argument is handed to XmlReader.Create, so it is a location (URI or file path)
        /// rather than XML text; null selects the default feed location.
        /// </summary>
        public MessageOfTheDayViewModel(string xml = null)
        {
            registeredAppIds = new List<String>();
            registeredAppIds.Add("com.galdalor.teso.synergy");
            AttachCommands();
            if (xml == null)
            {
                InitializeMessages();
            }
            else
            {
                LoadXml(xml);
            }
        }

        public MessageOfTheDayViewModel()
            : this(null)
        {
        }

        #region Data Elements

        /// <summary>
        /// Set by the view; closing does nothing until it is assigned.
        /// </summary>
        public ComposableCommand CloseDialogBox { get; set; }
        public ComposableCommand AcknowledgeButtonCommand { get; private set; }
        public ComposableCommand PreviousButtonCommand { get; private set; }
        public ComposableCommand NextButtonCommand { get; private set; }
        public ComposableCommand CloseButtonCommand { get; private set; }
        public bool NewMessageExists { get { return this.newMessageExists; } }
        public bool IsConnected { get { return this.isConnected; } }
        public string Instructions
        {
            get { return this.instructions; }
            set { this.instructions = value; }
        }
        public string DevDebug
        {
            get { return this.devDebug; }
            set { this.devDebug = value; }
        }
        public System.Windows.Visibility IsDevVisible
        {
            get { return this.isDevVisible; }
            set { this.isDevVisible = value; }
        }
        public System.Windows.Visibility IsAcknowledgeVisible
        {
            get { return this.isAcknowledgeVisible; }
            set { this.isAcknowledgeVisible = value; }
        }
        public System.Uri URI
        {
            get { return this.uri; }
            set { this.uri = value; }
        }
        public bool IsAcknowledgeEnabled
        {
            get { return this.isAcknowledgeEnabled; }
            set { this.isAcknowledgeEnabled = value; }
        }
        public bool IsPreviousEnabled
        {
            get { return this.isPreviousEnabled; }
            set { this.isPreviousEnabled = value; }
        }
        public bool IsNextEnabled
        {
            get { return this.isNextEnabled; }
            set { this.isNextEnabled = value; }
        }
        public bool IsCloseEnabled
        {
            get { return this.isCloseEnabled; }
            set { this.isCloseEnabled = value; }
        }

        #endregion

        private void AttachCommands()
        {
            AcknowledgeButtonCommand = new ComposableCommand(AcknowledgeButtonPressed);
            PreviousButtonCommand = new ComposableCommand(PreviousButtonPressed);
            NextButtonCommand = new ComposableCommand(NextButtonPressed);
            CloseButtonCommand = new ComposableCommand(CloseButtonPressed);
        }

        private void InitializeMessages()
        {
            // Developer builds read the feed from a settings override, falling back to the
            // development file; all others use the production file.
            string locationOfXml = ModCommon.DeveloperFlag ? SynergySettings.Instance.GetValue("MessageOfTheDay", "alternateDevUrl", developmentLocation) : productionLocation;
            LoadXml(locationOfXml);
        }

        private void LoadXml(string xml)
        {
            try
            {
                // Get the message file from our site
                System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
                System.Xml.XmlReaderSettings readerSettings = new System.Xml.XmlReaderSettings();
                // A feed containing a DTD makes loading throw, which the catch below reports as
                // not connected.
                readerSettings.DtdProcessing = System.Xml.DtdProcessing.Prohibit;
                using (System.Xml.XmlReader reader = System.Xml.XmlReader.Create(xml, readerSettings))
                {
                    doc.Load(reader);
                }

                // If the root element or the message list is missing, nothing is loaded and
                // isConnected keeps its previous value.
                System.Xml.XmlNode rootNode = doc.SelectSingleNode("MessageOfTheDay");
                if (rootNode != null)
                {
                    System.Xml.XmlNodeList messageList = rootNode.SelectNodes("Message");
                    if (messageList != null)
                    {
                        List<MOTD> unsortedMessages = new List<MOTD>();

                        foreach (System.Xml.XmlNode singleMessage in messageList)
                        {
                            // Entries with no AppId elements are kept, and entries with AppId
                            // elements are kept only when one of them matches this application's
                            // id.
                            if (IsIntersectDefault(singleMessage.SelectNodes("AppId")))
                            {
                                // A missing ID, URL or MustAcknowledge element, or a non-numeric
                                // ID, throws and abandons the whole load through the catch.
                                unsortedMessages.Add(new MOTD()
                                {
                                    Id = int.Parse(singleMessage.SelectSingleNode("ID").InnerText),
                                    Url = singleMessage.SelectSingleNode("URL").InnerText,
                                    Acknowledge = singleMessage.SelectSingleNode("MustAcknowledge").InnerText.ToUpper().Equals("YES")
                                });
                            }
                        }

                        // Paging starts only after every entry has parsed, so a single bad entry
                        // leaves no messages at all.
                        CheckForNewMessages(unsortedMessages);
                        isConnected = true;
                    }
                }
            }
            catch
            {
                isConnected = false;
            }
        }

        private void CheckForNewMessages(List<MOTD> unsortedMessages)
        {
            int lastAcked = GetValueForLastAcknowledged();
            int lastOpt = GetValueForLastOptional();

            // Messages already handled go first. A required message counts as handled once its id
            // is at or below the saved acknowledged id. An optional one counts once its id is at
            // or below the saved optional id. New required messages come next, sorted by id, then
            // new optional ones. Handled and new optional messages keep file order.
            IEnumerable<MOTD> oldAckMessages = unsortedMessages.Where(m => (m.Acknowledge && m.Id <= lastAcked) || (!m.Acknowledge && (m.Id <= lastOpt)));
            IEnumerable<MOTD> newAckMessages = unsortedMessages.Where(m => m.Acknowledge && m.Id > lastAcked).OrderBy(m => m.Id);
            IEnumerable<MOTD> newMessages = unsortedMessages.Where(m => !m.Acknowledge && m.Id > lastOpt);

            // Example: saved acknowledged 5, saved optional 3, file order 4 optional, 7 required,
            // 6 required, 2 required. Handled is [2], new required is [6, 7], new optional is [4],
            // so the list is [2, 6, 7, 4] and the first page is index 1 (id 6).
            messages = oldAckMessages.Concat(newAckMessages).Concat(newMessages).ToList();

            // The start page prefers the first new required message, then the first new optional
            // one, and otherwise the last handled message.
            if (newAckMessages.Count() > 0)
            {
                currentPageIndex = messages.IndexOf(newAckMessages.First());
                newMessageExists = true;
            }
            else if (newMessages.Count() > 0)
            {
                currentPageIndex = messages.IndexOf(newMessages.First());
                newMessageExists = true;
            }
            else if (oldAckMessages.Count() > 0)
            {
                currentPageIndex = messages.IndexOf(oldAckMessages.Last());
                newMessageExists = false;
            }
            else
            {
                // With no messages at all the index is -1 and no page is displayed.
                currentPageIndex = -1;
                newMessageExists = false;
            }

            if (messages.Count > 0)
            {
                DisplayPage();
            }
            else
            {
                // With nothing to show, closing is allowed at once so the dialog cannot block the
                // user.
                isCloseEnabled = true;
                NotifyPropertyChanged("IsCloseEnabled");
                Common.Utility.DialogBox.AllowWindowClose(isCloseEnabled);
            }
        }

        private int GetValueForLastAcknowledged()
        {
            // The setting is stored as text; a non-numeric value makes Int32.Parse throw.
            return Int32.Parse(SynergySettings.Instance.GetValue("MessageOfTheDay", "nLastAcked", UninitializedInt.ToString()));
        }

        private int GetValueForLastOptional()
        {
            return Int32.Parse(SynergySettings.Instance.GetValue("MessageOfTheDay", "nLastOptional", UninitializedInt.ToString()));
        }

        private void DisplayPage()
        {
            MOTD motd = GetCurrentMessage();
            // A URL that is not absolute makes the Uri constructor throw.
            uri = new Uri(motd.Url);
            NotifyPropertyChanged("URI");

            //if the message is not required for acknowledgement, remember and log the last shown message id
            if (!motd.Acknowledge && motd.Id > lastOptionalId)
            {
                lastOptionalId = motd.Id;
                GaldaLor.Synergy.Metrics.SynergyMetricsLog.Instance.Log("com.galdalor.pelnevan.synergy.SynergyApp", 301, 0, lastOptionalId.ToString());
            }

            EnableDisableButtons();
        }

        private void EnableDisableButtons()
        {
            MOTD motd = GetCurrentMessage();

            // Acknowledge is active only for a required message above the saved acknowledged id,
            // so an acknowledgement saved on an earlier run disables it.
            isAcknowledgeEnabled = motd.Acknowledge && motd.Id > GetValueForLastAcknowledged();
            NotifyPropertyChanged("IsAcknowledgeEnabled");

            isAcknowledgeVisible = !motd.Acknowledge ? Visibility.Collapsed : Visibility.Visible;
            NotifyPropertyChanged("IsAcknowledgeVisible");

            // Closing is allowed once the saved acknowledged id reaches the id of the last
            // required message in list order, or when the list has no required message (-1).
            isCloseEnabled = GetValueForLastAcknowledged() >= GetLastAcknowledgedMessageId() || GetLastAcknowledgedMessageId() < 0;
            NotifyPropertyChanged("IsCloseEnabled");

            isPreviousEnabled = currentPageIndex > 0;
            NotifyPropertyChanged("IsPreviousEnabled");

            // Next is blocked on the last page, and on a required message not yet acknowledged in
            // this session while Acknowledge is still active.
            isNextEnabled = currentPageIndex < messages.Count - 1 && (!motd.Acknowledge || (lastAcknowledgedId >= motd.Id || !isAcknowledgeEnabled));
            NotifyPropertyChanged("IsNextEnabled");

            UpdateInstructions();

            DevDebugUpdate();

            // The dialog's own close control follows the same flag as the Close button.
            Common.Utility.DialogBox.AllowWindowClose(isCloseEnabled);

            // Optional progress is saved only while closing is allowed, so reading optional
            // messages never gets ahead of unfinished required ones.
            if (isCloseEnabled && GetLastOptionalMessageId() > GetValueForLastOptional())
            {
                SynergySettings.Instance.SetValue("MessageOfTheDay", "nLastOptional", GetLastOptionalMessageId().ToString());
            }

            // This runs on every page change, but only the first write changes anything, since
            // afterwards the value is -1 or a real id.
            if (GetValueForLastAcknowledged() == UninitializedInt)
            {
                //initialize this value so the setupscreen does not show again until this is acknowledged
                SynergySettings.Instance.SetValue("MessageOfTheDay", "nLastAcked", NullInt.ToString());
            }
        }

        private void UpdateInstructions()
        {
            MOTD motd = GetCurrentMessage();

            // While closing is blocked, the text either asks for this page's acknowledgement or
            // points to other required pages.
            if (!isCloseEnabled)
            {
                instructions = motd.Acknowledge && motd.Id > lastAcknowledgedId && isAcknowledgeEnabled ? "This message requires acknowledgement that you have read it. Click the button to indicate that you have read it." : "More required messages. Please read all required messages.";
            }
            else if (GetLastOptionalMessageId() > Math.Max(GetValueForLastOptional(), motd.Id))
            {
                instructions = "More non-required messages exist.";
            }
            else
            {
                instructions = "";
            }

            NotifyPropertyChanged("Instructions");
        }

        private void DevDebugUpdate()
        {
            MOTD motd = GetCurrentMessage();

            if (ModCommon.DeveloperFlag)
            {
                // Shows page position, current id, session acknowledgement and the last required
                // and optional ids in list order.
                devDebug = "index:" + currentPageIndex + " of " + (messages.Count - 1) + ",id:" + (motd.Id) + ",ackd:" + lastAcknowledgedId + ",ackRq:" + GetLastAcknowledgedMessageId() + ",lastOpt:" + GetLastOptionalMessageId();
                isDevVisible = Visibility.Visible;
            }
            else
            {
                devDebug = string.Empty;
                isDevVisible = Visibility.Collapsed;
            }

            NotifyPropertyChanged("DevDebug");
            NotifyPropertyChanged("IsDevVisible");
        }

        /// <summary>
        /// The cast through object compiles although this partial declaration lists no such
        /// interface; at run time it throws if the finished type does not implement it.
        /// </summary>
        private void NotifyPropertyChanged(string propertyName)
        {
            ((IHaveOnPropertyChangedMethod)(object)this).OnPropertyChanged(propertyName);
        }

        private MOTD GetCurrentMessage()
        {
            // Throws when the list is empty or the index is -1; each caller runs only once the
            // list holds messages.
            return messages[currentPageIndex];
        }

        private int GetLastAcknowledgedMessageId()
        {
            // The result is the last required message by list position, not the largest id; -1
            // stands for none.
            MOTD motd = messages.FindAll(m => m.Acknowledge).LastOrDefault();

            if (motd == null)
            {
                return -1;
            }
            else
            {
                return motd.Id;
            }
        }

        private int GetLastOptionalMessageId()
        {
            // Same rule as for required messages: last by list position, -1 when there is none.
            MOTD motd = messages.FindAll(m => !m.Acknowledge).LastOrDefault();

            if (motd == null)
            {
                return -1;
            }
            else
            {
                return motd.Id;
            }
        }

        #region Actions
        private void AcknowledgeButtonPressed()
        {
            // With no messages the dialog shows no page and there is nothing to acknowledge.
            if (messages.Count == 0)
            {
                return;
            }

            MOTD motd = GetCurrentMessage();

            // The session value only rises, so acknowledging an older message again changes
            // nothing.
            if (motd.Acknowledge && motd.Id > lastAcknowledgedId)
            {
                lastAcknowledgedId = motd.Id;
                GaldaLor.Synergy.Metrics.SynergyMetricsLog.Instance.Log("com.galdalor.pelnevan.synergy.SynergyApp", 301, 0, lastAcknowledgedId.ToString());
            }

            // Saving waits until the last required message in the list is acknowledged; for
            // required pages 6 and 7, acknowledging 6 saves nothing and acknowledging 7 saves 7.
            if (lastAcknowledgedId == GetLastAcknowledgedMessageId())
            {
                SynergySettings.Instance.SetValue("MessageOfTheDay", "nLastAcked", lastAcknowledgedId.ToString());
            }

            EnableDisableButtons();
        }

        private void PreviousButtonPressed()
        {
            currentPageIndex--;
            // Moving back from the first page wraps to the last one.
            currentPageIndex = currentPageIndex < 0 ? messages.Count - 1 : currentPageIndex;
            DisplayPage();
        }

        private void NextButtonPressed()
        {
            currentPageIndex++;
            // Moving past the last page wraps to the first one.
            currentPageIndex = currentPageIndex >= messages.Count ? 0 : currentPageIndex;
            DisplayPage();
        }

        private void CloseButtonPressed()
        {
            CloseMessageDialogBox();
        }
        #endregion

        private void CloseMessageDialogBox()
        {
            if (this.CloseDialogBox != null)
            {
                CloseDialogBox.Execute(null);
            }
        }

        private bool IsIntersectDefault(System.Xml.XmlNodeList xmlNodeList)
        {
            bool retVal = true;
            // A null list or one with no nodes counts as a match, so untargeted messages reach
            // every application.
            if (xmlNodeList != null && xmlNodeList.Count >= 1)
            {
                retVal = false;

                foreach (System.Xml.XmlNode node in xmlNodeList)
                {
                    // The comparison is exact and case-sensitive on the element text.
                    if ("com.galdalor.teso.synergy".Equals(node.InnerText))
                    {
                        retVal = true;
                        break;
                    }
                }
            }
            return retVal;
        }

        private bool IsApplicableToUser(System.Xml.XmlNode TypeInstance)
        {
            // A missing node, an empty value or "All" matches any user; any other value must equal
            // the signed-in user's type, ignoring case.
            bool retVal = true;

            if (TypeInstance != null)
            {
                string type = TypeInstance.InnerText;
                retVal = String.IsNullOrEmpty(type) ||
                         "All".Equals(type) ||
                         type.ToLower().Equals(SynergyUserCredentials.Instance.UserInfo.Type.ToString().ToLower());
            }
            return retVal;
        }
    }
}
