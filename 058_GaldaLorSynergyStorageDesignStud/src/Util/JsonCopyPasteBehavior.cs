/*
 * Adds JSON copy and paste to an ExtendedTreeView by registering command bindings for Copy, Cut
 * and Paste on it. Copy has the selected model item write its state into a JsonObject, and the
 * text is placed on the clipboard inside a read-only JsonClipboardObject. Paste reads text back
 * from the clipboard and passes it through a chain of PasteEnsure methods, each checking one
 * condition, notifying the user and stopping at the first failure. The last step picks a handler
 * from the JSON "_type" value and the selected target, and creates a new model object under that
 * target inside an undo group wrapper. Cut is always disabled.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.Core.ModelSupport.Json;
using GaldaLor.Synergy.Model.Building;
using GaldaLor.Synergy.Model.Things;
using GaldaLor.Synergy.Model.Things.Interfaces;
using GaldaLor.Synergy.Model.Validation;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util;

namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.Util
{
	/// <summary>
	/// The JSON text is built once in the constructor, so later edits to the selected item do not
	/// change what is on the clipboard. The same text is offered under three string formats;
	/// Type-based queries report nothing, and every SetData overload throws.
	/// </summary>
	[Serializable]
	public class JsonClipboardObject: IDataObject
	{
		readonly string jsontext;
		
		/// <summary>
		/// Callers pass the non-null result of GetSelection.
		/// </summary>
		public JsonClipboardObject(IPopulateJsonObject selection)
		{
			Trace.TraceInformation("... selection != null");
			var json = new JsonObject();
			Trace.TraceInformation("... json object created; count={0}", json.Count);
			selection.SaveStateToJsonObject(json);
			Trace.TraceInformation("... state saved; keys={0}", string.Join(", ",json.Keys));
			jsontext = json.ToString();
			// Only the first 40 characters are logged; Math.Min keeps Substring in range for
			// shorter text, so for example a 25-character text is logged whole.
			Trace.TraceInformation("... json created, beginning: {0}", jsontext.Substring(0, Math.Min(40, jsontext.Length)));
		}
		
		object IDataObject.GetData(string format, bool autoConvert)
		{
			Trace.TraceInformation ("IDataObject.GetData(string format = {0}, autoConvert = {1})", format, autoConvert);
			// autoConvert is ignored; the lookup is the same as the single-argument overload.
			return ((IDataObject)this).GetData(format);
		}

		object IDataObject.GetData(Type format)
		{
			Trace.TraceInformation ("IDataObject.GetData(Type format = {0})", format);
			return null;
		}

		object IDataObject.GetData(string format)
		{
			Trace.TraceInformation ("IDataObject.GetData(string format = {0})", format);
			// Format names are compared with ordinal ==, so a name must match one of these three
			// exactly, including case.
			if(format=="application/json" ||
			   format=="UnicodeText" ||
			   format=="Text")
				return jsontext;
			return null;
		}

		bool IDataObject.GetDataPresent(string format, bool autoConvert)
		{
			Trace.TraceInformation ("IDataObject.GetDataPresent(string format = {0}, autoConvert = {1})", format, autoConvert);
			return ((IDataObject)this).GetDataPresent(format);
		}

		bool IDataObject.GetDataPresent(Type format)
		{
			Trace.TraceInformation ("IDataObject.GetDataPresent(Type format = {0})", format);
			return false;
		}

		bool IDataObject.GetDataPresent(string format)
		{
			Trace.TraceInformation ("IDataObject.GetDataPresent(string format = {0})", format);
			// This must list the same formats as GetData and GetFormats, so that a reader who
			// checks presence first then finds the data.
			return (format=="application/json" || format=="Text" || format=="UnicodeText");
		}

		string[] IDataObject.GetFormats(bool autoConvert)
		{
			Trace.TraceInformation ("IDataObject.GetFormats(autoConvert = {0})", autoConvert);
			return ((IDataObject)this).GetFormats();
		}

		string[] IDataObject.GetFormats()
		{
			Trace.TraceInformation ("IDataObject.GetFormats()");
			return new string[] { "application/json", "UnicodeText", "Text" };
		}

		void IDataObject.SetData(string format, object data, bool autoConvert)
		{
			throw new NotSupportedException ();
		}

		void IDataObject.SetData(Type format, object data)
		{
			throw new NotSupportedException();
		}

		void IDataObject.SetData(string format, object data)
		{
			throw new NotSupportedException();
		}

		void IDataObject.SetData(object data)
		{
			throw new NotSupportedException();
		}
	}
	
	public class JsonCopyPasteBehavior: BehaviorInjector
	{
		private readonly INotifyTheUser notifier;
		
		/// <summary>
		/// The shared notifier is captured once, at construction.
		/// </summary>
		public JsonCopyPasteBehavior(): this(Notifier.Current) {}
		
		public JsonCopyPasteBehavior(INotifyTheUser notifier)
		{
			this.notifier = notifier;
		}
		
		public ExtendedTreeView AssociatedObject { get; private set; }

		public override void AddBehaviorsTo(UIElement element)
		{
			// Throws InvalidCastException when the element is not an ExtendedTreeView.
			Attach((ExtendedTreeView)element);
		}

		/// <summary>
		/// The bindings are added to the tree's CommandBindings, so the handlers below run when the
		/// routed Copy, Cut or Paste command reaches the tree.
		/// </summary>
		public void Attach(ExtendedTreeView target)
		{
			AssociatedObject = target;
			var copyCommand = new CommandBinding(
				ApplicationCommands.Copy,
				this.CopyCommandExecuted, 
				this.CopyCommandCanExecute
			);
			target.CommandBindings.Add(copyCommand);
			var cutCommand = new CommandBinding(
				ApplicationCommands.Cut,
				this.CutCommandExecuted, 
				this.CutCommandCanExecute
			);
			target.CommandBindings.Add(cutCommand);
			var pasteCommand = new CommandBinding(
				ApplicationCommands.Paste,
				this.PasteCommandExecuted,
				this.PasteCommandCanExecute
			);
			target.CommandBindings.Add(pasteCommand);
		}
		
		public void CopyCommandExecuted(object target, ExecutedRoutedEventArgs e)
		{
			Trace.TraceInformation("JsonCopyPasteBehavior.CopyCommandExecuted");
			// Uses the default notifyUser of true, so a missing or unsupported selection shows an
			// error before the method returns without handling the event.
			var selection = GetSelection("copy");
			if (selection != null) {
				Clipboard.SetDataObject(new JsonClipboardObject(selection));
				Trace.TraceInformation("... clipboard object set");
				e.Handled=true;
			}
		}
		
		public void CopyCommandCanExecute(object target, CanExecuteRoutedEventArgs e)
		{
			Trace.TraceInformation("JsonCopyPasteBehavior.CopyCommandCanExecute");
			// Passes false, so the frequent CanExecute queries stay silent.
			bool haveSelection = GetSelection("copy", false)!=null;
			e.CanExecute = haveSelection;
			// Marking the query handled stops it from reaching other bindings further up the tree.
			e.Handled = true;
		}
		
		/// <summary>
		/// Returns the selected item when it implements IPopulateJsonObject. The exception is a
		/// Volume whose IsInfiniVolConstituent is true, which yields null with no message even when
		/// notifyUser is true. A null selection, or one of another type, yields null and shows an
		/// error only when notifyUser is true.
		/// </summary>
		IPopulateJsonObject GetSelection(string action, bool notifyUser=true)
		{
			var sel = AssociatedObject.SelectedItem;
			if (sel is IPopulateJsonObject) {
				if (sel is Volume && ((Volume)sel).IsInfiniVolConstituent) {
					return null;
				}
				return (IPopulateJsonObject)sel;
			} else if (sel==null) {
				if (notifyUser) {
					notifier.NotifyUser(Message.Level.Error, "cannot {0}: no selection", action);
				}
				return null;
			} else {
				if (notifyUser) {
					notifier.NotifyUser(Message.Level.Error, "cannot {0}: type {1} does not support it", action, sel.GetType().Name);
				}
				return null;
			}
		}
		
		public void CutCommandExecuted(object target, ExecutedRoutedEventArgs e)
		{
			Trace.TraceInformation("JsonCopyPasteBehavior.CutCommandExecuted");
			// Runs only if the command is invoked despite CanExecute being false, and then it just
			// reports an error.
			notifier.NotifyUser(Message.Level.Error, "cannot cut");
			e.Handled=true;
		}
		
		public void CutCommandCanExecute(object target, CanExecuteRoutedEventArgs e)
		{
			Trace.TraceInformation("JsonCopyPasteBehavior.CutCommandCanExecute");
			// No message here, so query polling never pops up messages.
			e.CanExecute = false;
			e.Handled = true;
		}

		public void PasteCommandExecuted(object target, ExecutedRoutedEventArgs e)
		{
			Trace.TraceInformation("JsonCopyPasteBehavior.PasteCommandExecuted");
			// Handled is set first, so every exit below, including failures, still marks the
			// command as handled.
			e.Handled = true;
			string text = GetClipboardJson();
			// An empty string is treated the same as missing data.
			if (text==null || text.Length==0) {
				notifier.NotifyUser(Message.Level.Error, "clipboard has no valid data copied");
				return;
			}
			PasteEnsureParse(text);
		}
		
		static string GetClipboardJson()
		{
			var clip = Clipboard.GetDataObject();
			if (clip==null) {
				Trace.TraceInformation("clipboard empty");
				return null; // empty
			}
			Trace.TraceInformation("formats: {0}", string.Join(", ", clip.GetFormats()));
			// Logs the offered formats before extracting the text.
			return GetClipboardJsonUsingSynergyFormats(clip);
		}
		
		static string GetClipboardJsonUsingSynergyFormats(IDataObject clip)
		{
			var synergyformats = new string[] {
				"application/json",
				"UnicodeText",
				"Text",
			};
			// linq explanation: generate a sequence of possibly-null values by asking
			// for the data under each of our known formats (falling back to a converted
			// form); then filter that sequence to include only non-null values.
			// and then because the results are not strongly typed, we use OfType<string>(),
			// and prioritize by the order the elements appear (e.g. the best choice is json etc),
			// then take the first one or null if the sequence is empty
			return synergyformats
				.Select(format => clip.GetData(format) ?? clip.GetData(format, true))
				.Where((object data) => (data!=null))
				.OfType<string>()
				.FirstOrDefault()
				;
		}

		void PasteEnsureParse(string text)
		{
			object parseresult;
			// A false result ends the paste with a message, and the selection is never examined.
			if (!SimpleJson.TryDeserializeObject(text, out parseresult)) {
				notifier.NotifyUser(Message.Level.Error, "could not parse valid data from clipboard");
				return;
			}
			PasteEnsureJsonObject(parseresult);
		}

		void PasteEnsureJsonObject(object parseresult)
		{
			// Valid JSON that is not an object, such as "[1,2]" or "42", parses but is rejected
			// here.
			if (!(parseresult is JsonObject)) {
				notifier.NotifyUser(Message.Level.Error, "clipboard does not describe object");
				return;
			}
			PasteEnsureTypeKnown((JsonObject)parseresult);
		}

		void PasteEnsureTypeKnown(JsonObject json)
		{
			if (!json.ContainsKey("_type")) {
				notifier.NotifyUser(Message.Level.Error, "clipboard JSON does not contain _type property");
				return;
			}
			// The (string) cast throws InvalidCastException when "_type" holds a value that is not
			// a string.
			PasteEnsureSelectionKnown(json, (string)json["_type"]);
		}

		void PasteEnsureSelectionKnown(JsonObject json, string type)
		{
			// The selection is checked only after the clipboard text has passed all checks, so
			// clipboard problems are reported first; GetSelection shows its own message when it
			// returns null.
			var target = GetSelection("paste");
			if (target==null)
				return;
			PasteEnsureSelectionCompatible(json, type, target);
			return;
		}
		
		void PasteEnsureSelectionCompatible(JsonObject json, string type, IPopulateJsonObject target)
		{
			// Each successful case returns; a failed condition breaks out to the error below, as
			// does any unrecognised type string. For example, "qtree" with an Aggregate selected
			// gives "cannot paste qtree onto Aggregate".
			switch (type) {
				case "aggregate":
					if (target is Controller) {
						PasteAggregate(json, (Controller)target);
						return;
					} else if (target is Aggregate) {
						// With an Aggregate selected, the pasted aggregate goes onto that
						// aggregate's controller.
						PasteAggregate(json, ((Aggregate)target).Controller);
						return;
					}
					break;
				case "infinitevolume":
					// Pasting here also requires the vserver to accept another infinite volume.
					if (target is VServer && ((VServer)target).CanAddInfiniteVolume()) {
						PasteInfiniteVolume(json, (VServer)target);
						return;
					}
					break;
				case "volume":
					if (target is Aggregate) {
						PasteVolume(json, (Aggregate)target);
						return;
					} else if (target is Volume) {
						// With a Volume selected, the pasted volume goes onto that volume's
						// aggregate.
						PasteVolume(json, ((Volume)target).Aggregate);
						return;
					} else if (target is VServer && ((VServer)target).CanAddFlexVolume()) {
						PasteVolume(json, (VServer)target);
						return;
					}
					break;
				case "qtree":
					if (target is Volume) {
						PasteQtree(json, (Volume)target);
						return;
					}
					break;
				case "lun":
					if (target is Volume) {
						PasteLun(json, (Volume)target);
						return;
					} else if (target is Qtree) {
						PasteLun(json, (Qtree)target);
						return;
					} 
					break;
			}
			notifier.NotifyUser(Message.Level.Error, "cannot paste {0} onto {1}", type, target.GetType().Name);
		}

		static void PasteAggregate(JsonObject json, Controller controller)
		{
			// Creation and loading happen inside the using block of the undo group wrapper
			// obtained for the target, which is disposed on exit even when loading throws.
			using (var undo = UndoGroupWrapperFactory.GetUndoGroupWrapper(controller, "paste aggregate")) {
				var aggregate = new Aggregate() {
					Controller = controller,
				};
				// Controller is set in the initializer, before the JSON state is loaded.
				aggregate.LoadStateFromJsonObject(json);

				// RAID groups are rebuilt only after the loaded state is in place.
				var rgd = new AggregateRaidGroupRebuilder(aggregate);
				rgd.ReBuildAggregateRaidGroup();
			}
		}

		static void PasteVolume(JsonObject json, Aggregate aggregate)
		{
			using (var undo = UndoGroupWrapperFactory.GetUndoGroupWrapper(aggregate, "paste volume"))
			{
				// 1. We ignore the "aggregate" property of the json object, since we already have an aggregate in hand.
				// 2. We validate that the volume is permitted to be placed on the aggregate (since we cannot really trust the users).
				var jsonAggregate = (JsonObject)json["aggregate"];
				// A JSON boolean true gives "True" from ToString, which bool.Parse accepts; text
				// other than true or false, in any case, makes bool.Parse throw FormatException.
				bool istradvol = bool.Parse(jsonAggregate["istradvol"].ToString());
				// A volume is created only when both flags are true or both are false; when they
				// differ, nothing is created and no message is shown.
				if ((aggregate.IsTradVolume && istradvol)==true ||
				    (!aggregate.IsTradVolume && !istradvol))
				{
					var volume = new Volume()
					             {
						Aggregate = aggregate,
					};
					volume.LoadStateFromJsonObject(json);
				}
			}
		}

		static void PasteVolume(JsonObject json, VServer vserver)
		{
			using (var undo = UndoGroupWrapperFactory.GetUndoGroupWrapper(vserver, "paste volume"))
			{
				var volume = new Volume { VServer = vserver };
				volume.LoadStateFromJsonObject(json);
				// An aggregate loaded from the JSON that is not in the vserver's aggregate list is
				// cleared, leaving the volume on the vserver without an aggregate.
				if (volume.Aggregate != null && !vserver.GetVServerAggregateList().Contains(volume.Aggregate))
					volume.Aggregate = null;
			}
		}

		static void PasteInfiniteVolume(JsonObject json, VServer vserver)
		{
			using (var undo = UndoGroupWrapperFactory.GetUndoGroupWrapper(vserver, "paste InfiniteVolume"))
			{
				var volume = new InfiniteVolume() {VServer = vserver};
				volume.LoadStateFromJsonObject(json);
				// The loaded namespace aggregate is cleared before the constituents are rebuilt
				// from the loaded volume.
				volume.NamespaceAggregate = null;
				// when performing an infinite volume paste, recreate the constituents
				(new InfiniteVolumeBuilder(volume)).CreateConstituents();
			}
		}

		static void PasteQtree(JsonObject json, Volume volume)
		{
			using (var undo = UndoGroupWrapperFactory.GetUndoGroupWrapper(volume, "paste qtree"))
			{
				var qtree = new Qtree() {
					Volume = volume,
				};
				qtree.LoadStateFromJsonObject(json);
			}
		}

		static void PasteLun(JsonObject json, Volume volume)
		{
			using (var undo = UndoGroupWrapperFactory.GetUndoGroupWrapper(volume, "paste lun"))
			{
				var lun = new Lun() {
					Volume = volume,
				};
				lun.LoadStateFromJsonObject(json);
			}
		}

		static void PasteLun(JsonObject json, Qtree qtree)
		{
			using (var undo = UndoGroupWrapperFactory.GetUndoGroupWrapper(qtree, "paste lun"))
			{
				// Both the Qtree and its Volume are set, so the LUN is attached to both before
				// loading.
				var lun = new Lun() {
					Qtree = qtree,
					Volume = qtree.Volume,
				};
				lun.LoadStateFromJsonObject(json);
			}
		}

		public void PasteCommandCanExecute(object target, CanExecuteRoutedEventArgs e)
		{
			Trace.TraceInformation("JsonCopyPasteBehavior.PasteCommandCanExecute");
			// Paste is enabled whenever a supported item is selected, whatever the clipboard
			// holds; clipboard checks happen only on execution.
			bool haveTarget = GetSelection("paste", false)!=null;
			e.CanExecute = haveTarget;
			e.Handled = true;
		}

		/// <summary>
		/// Throws, as its base class does, so this behavior cannot be cloned through Freezable
		/// copying.
		/// </summary>
		protected override System.Windows.Freezable CreateInstanceCore()
		{
			throw new System.NotSupportedException();
		}
	}
}
