using System.Runtime.CompilerServices;
using GaldaLor.Synergy.Asup.Parsing.SectionToSMParsers;
using GaldaLor.Synergy.Data;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.Asup.Parsing
{
    /// <summary>
    /// This is the base for section parsers that build the scenario model. The model, sending
    /// controller and messenger all come from the owning AsupToSMParser, and so does the
    /// ParserHelper: one per AsupToSMParser, shared by all its section parsers, since drives one
    /// section registers by serial number are looked up by the sections after it.
    /// </summary>
    public abstract class ParseAsupSectionsToSM : GenericLineParsingStateMachine
    {
        private static readonly ConditionalWeakTable<AsupToSMParser, ParserHelper> helpers = new ConditionalWeakTable<AsupToSMParser, ParserHelper>();

        private readonly AsupToSMParser parser;

        protected ParseAsupSectionsToSM(AsupToSMParser parser, string content)
            : base(content)
        {
            this.parser = parser;
            ParserHelper = helpers.GetValue(parser, p => new ParserHelper(p.ScenarioModel, p.DataManager));
        }

        public AsupToSMParser Parser
        {
            get { return parser; }
        }

        public ScenarioModel ScenarioModel
        {
            get { return parser.ScenarioModel; }
        }

        public Controller SendingController
        {
            get { return parser.SendingController; }
        }

        public DM DataManager
        {
            get { return parser.DataManager; }
        }

        public AsupParsingMessenger Messenger
        {
            get { return parser.Messenger; }
        }

        public ParserHelper ParserHelper { get; private set; }
    }
}
