using System;
using System.Linq;
using System.Reflection;
using System.Collections.Generic;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
	/// <summary>
	/// Provides convenient factory for view model instances injected with navigation object.
	/// </summary>
	public class ViewModelFactory
	{
		#region Fields

		private readonly IControlOverallNavigation nav;
		private readonly IDictionary<Type, BaseNavigationViewModel> cache;
		private readonly bool isCaching;

		#endregion

		#region Constructor

		/// <summary>
		/// With doCache false no dictionary is created, and only the non-caching path ever runs.
		/// </summary>
		public ViewModelFactory(IControlOverallNavigation nav = null, bool doCache = true)
		{
			this.nav = nav;
			isCaching = doCache;
			if (isCaching)
			{
				cache = new Dictionary<Type, BaseNavigationViewModel>();
			}
		}
		#endregion

		#region Methods
		private BaseNavigationViewModel GetViewModel(Type type, IControlOverallNavigation parent)
		{
			return isCaching
				? GetCacheableViewModel(type, parent)
				: CreateNewViewModel(type, parent);
		}

		private BaseNavigationViewModel GetCacheableViewModel(Type type, IControlOverallNavigation parent)
		{
			// There is one cached instance per type, and a reused one is reset before it is
			// returned. The parent passed in is ignored on reuse.
			if (cache.ContainsKey(type))
			{
				var viewModel = cache[type];
				viewModel.ShowHideNavigationView();
				viewModel.ClearShortcuts();
				return viewModel;
			}

			var vm = CreateNewViewModel(type, parent);
			cache.Add(type, vm);
			return vm;
		}

		#endregion

		#region View models
		/// <summary>
		/// Generic function for constructing a new view model of type <code>T</code>
		/// <b>view model needs to contain a constructor with a single parameter of type <see cref="IControlOverallNavigation"/></b>
		/// </summary>
		/// <returns>a new view model of type <code>T</code></returns>
		public T GetViewModel<T>() where T : BaseNavigationViewModel
		{
			return (T)GetViewModel(typeof (T), nav);
		}

		private BaseNavigationViewModel CreateNewViewModel(Type type, IControlOverallNavigation parent)
        {
            // SingleOrDefault throws if more than one matching single-parameter constructor
            // exists.
            var ctor =
                type.GetConstructors().Where(
                    ci => ci.GetParameters().Count() == 1 && ci.GetParameters().Single().ParameterType == typeof (IControlOverallNavigation))
                    .SingleOrDefault();

            // fallback approach, find a constructor that takes first parameter as an INavigation object
            ctor = ctor ?? type.GetConstructors().Where(
                        ci =>
                        ci.GetParameters().Count() > 1 && ci.GetParameters().First().ParameterType == typeof (IControlOverallNavigation))
                        .FirstOrDefault();

			var constructorInfo = ctor;
			// Only parameters of exactly the navigation type get the parent; every other parameter
			// gets null, including value types, which Invoke cannot accept.
			var parameters = constructorInfo.GetParameters().Select(
                p => (p.ParameterType == typeof(IControlOverallNavigation)) ? parent : null)
                .ToArray();

            // A type that is not a BaseNavigationViewModel yields null through the as cast.
            return constructorInfo.Invoke(parameters) as BaseNavigationViewModel;
        }

		#endregion

	}
}
