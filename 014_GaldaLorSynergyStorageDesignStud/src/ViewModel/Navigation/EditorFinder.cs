using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using GaldaLor.Synergy.Model.Things;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel.Navigation
{
	/// <summary>
	/// A simple repository that helps remember, in one place in the code, what the different kinds of ways you can
	/// edit things are, so that you can switch to some editor by just providing the part to edit as input.
	/// After setting this up, you just call CreateEditorFor(BelongsToScenario, string...) with a desired
	/// victim, and away it goes.  The net result is the same as constructing the editor you need using the right ctor,
	/// or loading the editor you need from the DataTemplate registry and setting the DataContext.  In the later case,
	/// You'd need to switch the UI to the editor.  This object doesn't do that part.  
	/// Editors are found by scanning their constructors for a single BelongsToScenario parameter, or a single
	/// EditorArgumentAndContext parameter; keys and default status come from the EditorKeys and EditorIsDefault attributes.
	/// </summary>
	public class EditorFinder : IFindEditors
	{
		/// <summary>
		/// Maps each victim type to every editor with a constructor that takes exactly that type.
		/// </summary>
		private readonly ILookup<Type, Type> editorsByVictimType;
		private readonly Dictionary<Type, string[]> keysByEditorType;
		private readonly HashSet<Type> defaultEditors;

        public EditorFinder() : this(FindEditorsInSDSInterfaceAssembly()) { }
        public EditorFinder(params Type[] potentialEditorTypes) : this(potentialEditorTypes.AsEnumerable()) { }
		/// <summary>
		/// The input sequence is enumerated three times, so it must give the same types each time.
		/// Duplicate editor types make ToDictionary throw.
		/// </summary>
		public EditorFinder(IEnumerable<Type> potentialEditorTypes)
		{
			editorsByVictimType = potentialEditorTypes.SelectMany(
				editorType => ExtractScenarioModelMemberTypes(editorType).Select(victimType => Tuple.Create(editorType, victimType))
				).ToLookup(tup => tup.Item2, tup => tup.Item1);
			keysByEditorType = potentialEditorTypes.ToDictionary(editorType => editorType, ExtractEditorKeys);
			defaultEditors = new HashSet<Type>(potentialEditorTypes.Where(IsEditorDefault));
		}

		public static IEnumerable<Type> FindEditorsInSDSInterfaceAssembly()
		{
			// Scans only the assembly that defines IEditModelObjects; abstract and obsolete
			// editors are left out.
			return typeof (IEditModelObjects).Assembly.GetTypes()
					 .Where(t => typeof (IEditModelObjects).IsAssignableFrom(t))
					 .Where(t => ! t.IsAbstract)
					 .Where(t => ! t.GetCustomAttributes(true).Any(a => a is ObsoleteAttribute));
		}

		public static string[] ExtractEditorKeys(Type editorType)
		{
			return editorType.GetCustomAttributes(false).OfType<EditorKeysAttribute>().SelectMany(att => att.Keys).ToArray();
		}

		public static bool IsEditorDefault(Type editorType)
		{
			return editorType.GetCustomAttributes(typeof (EditorIsDefaultAttribute), false).Any();
		}

		public static bool IsEditorHiddenFromFinder(Type editorType)
		{
			return editorType.GetCustomAttributes(typeof (EditorIsHiddenFromFinderAttribute), false).Any();
		}

		public static IEnumerable<Type> ExtractScenarioModelMemberTypes(Type editorType)
		{
			// One editor can handle several victim types, one per qualifying constructor.
			return editorType.GetConstructors().Select(c => c.GetParameters()).Select(ExtractScenarioModelMemberType).Where(type => type != null);
		}
		private static Type ExtractScenarioModelMemberType(ParameterInfo[] parms)
		{
			return ExtractScenarioModelMemberTypeTheEasyWay(parms) ?? ExtractScenarioModelMemberTypeTheHardWay(parms);
		}
		private static Type ExtractScenarioModelMemberTypeTheEasyWay(ParameterInfo[] parms)
		{
			if(parms.Length != 1) return null;
			return typeof (BelongsToScenario).IsAssignableFrom(parms[0].ParameterType) 
			       	? parms[0].ParameterType 
			       	: null;
		}
		private static Type ExtractScenarioModelMemberTypeTheHardWay(ParameterInfo[] parms)
		{
			if(parms.Length != 1) return null;
			var type = parms[0].ParameterType;
			// Example: a parameter of type EditorArgumentAndContext<Host> makes Host the victim
			// type.
			return type.IsGenericType && type.GetGenericTypeDefinition() == typeof (EditorArgumentAndContext<>)
			       	? type.GetGenericArguments()[0]
			       	: null;
		}

		/// <summary>
		/// Insulated from reflection, this creates an editor of type given by editorType for victim.
		/// </summary>
		// At least in the current form, this is basically a failover.
		public static IEditModelObjects CreateEditor(Type editorType, object victim)
		{
			try
			{
				// Tries a constructor taking the part directly, and falls back to the wrapper only
				// when that one is missing.
				return (IEditModelObjects)Activator.CreateInstance(editorType, victim);
			}
			catch(MissingMethodException)
			{
				// The wrapper is built for the part's exact runtime type, which must match the
				// editor's constructor argument.
				var genericArgType = typeof (EditorArgumentAndContext<>).MakeGenericType(new [] {victim.GetType()});
				var genericParameter = Activator.CreateInstance(genericArgType, victim);
				return (IEditModelObjects)Activator.CreateInstance(editorType, genericParameter);
			}
		}

		public bool Contains(BelongsToScenario modelPart, params string[] keys)
		{
			return GetMatchingEditor(modelPart, keys) != null;
		}

		public IEditModelObjects CreateEditorFor(BelongsToScenario modelPart, params string[] keys)
		{
			var editorType = GetMatchingEditor(modelPart, keys);
			// With no matching editor, editorType is null and CreateInstance throws.
			return CreateEditor(editorType, modelPart);
		}

		/// <summary>
		/// Never returns null; gives an empty array when the part is null or has no match.
		/// </summary>
		public IEditModelObjects[] CreateEditorsFor(BelongsToScenario modelPart, params string[] keys) {
			if(modelPart != null && Contains(modelPart, keys))
			{
				var editorTypes = GetContenders(modelPart, keys);
				return editorTypes.Select(c => CreateEditor(c, modelPart)).ToArray();
			}
			else
				return new IEditModelObjects[] {};
		}

		private List<Type> GetContenders(BelongsToScenario modelPart, params string[] keys)
		{
			// Lookup is by exact runtime type, so editors written for a base type do not match
			// subclasses.
			var victimType = modelPart.GetType();
			if(!editorsByVictimType.Contains(victimType))
				return null;
			var contenders = editorsByVictimType[victimType].Where(editorType => !IsEditorHiddenFromFinder(editorType)).Where(editorType => EditorKeysMatch(editorType, keys)).ToList();
			return contenders;
		}

		private Type GetMatchingEditor(BelongsToScenario modelPart, params string[] keys)
		{
			var contenders = GetContenders(modelPart, keys);
			if (contenders != null)
			switch (contenders.Count)
			{
				case 0:
					return null;
				case 1:
					return contenders[0];
				default:
					// Several contenders are narrowed by EditorIsDefault.
					return FilterMatchingEditorsByDefault(contenders);
			}
			return null;
		}

		private Type FilterMatchingEditorsByDefault(IEnumerable<Type> contenders)
		{
			// Only exactly one default wins; zero or several log an error and take the first
			// contender, so the choice rests on scan order.
			var defaultContenders = contenders.Where(defaultEditors.Contains).ToList();
			if(defaultContenders.Count == 1)
				return defaultContenders[0];

			var error = string.Format("tried to filter ambiguous editor match by EditorIsDefault, with {0} results", defaultContenders.Count);
			Trace.TraceError(error);
			return contenders.FirstOrDefault();
		}

		private bool EditorKeysMatch(Type editorType, string[] keys)
		{
			// Every requested key must be among the editor's keys; extra editor keys are allowed
			// and no keys matches anything. Duplicate requested keys collapse in Intersect and
			// make the match fail.
			return keysByEditorType[editorType].Intersect(keys).Count() == keys.Length;
		}
	}
}
