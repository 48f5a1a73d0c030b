/*
 * Copies a stack's model and type, clones its shelves into the shared context, and relinks the
 * stack's storage system in Wire.
 */
using GaldaLor.Synergy.Model.Things;
using System;
using System.Collections.Generic;

namespace GaldaLor.Synergy.Model.Clone
{
	public class ClonesStack : Clones
	{
		public ClonesStack(Stack source, CloneContext context = null) : base(source, context)
		{
		}

		private Stack Source
		{
			get { return (Stack)CloneSource; }
		}

		private Stack Destination
		{
			get { return (Stack)CloneDestination; }
		}

		internal override void Wire()
		{
			Destination.StorageSystem = (StorageSystem)CloneContext.ResolveCloneParent(Source.StorageSystem);
		}

		public Stack GetResult()
		{
			CloneDestination = CopyOneStack(Source);
			// Cloning the shelves in this same context also registers their cards and drives, so
			// the final Wire pass relinks them too.
			foreach (var shelf in Source.Shelves)
			{
				shelf.Clone (CloneContext);
			}
			return Destination;
		}

		private Stack CopyOneStack(Stack stack)
		{
			var newStack = new Stack {
				Model = stack.Model,
				Type = stack.Type,
				};
			return newStack;
		}
	}
}
