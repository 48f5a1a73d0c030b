/*
 * Binds one keyed entry of a controller's option table to an editable row. Setting Value writes
 * the key, or removes it when the value is null or empty, then raises a change notice through the
 * woven aspect. NotfityPropertyChanged re-raises Value and IsEnabled so bound views refresh.
 */
namespace GaldaLor.Synergy.StorageDesignStudio.UILibrary.ViewModel
{
    using System.Collections.Generic;

    using Core.Aspects;
    using Core.Interfaces;

    using Model.Things;

    using PostSharp;

    [AutoNotifyPropertyChanged]
    public partial class ControllerOptionEditorViewModel
    {
        private readonly Controller controller;

        private string value;

        public ControllerOptionEditorViewModel(
            Controller controller,
            string key)
        {
            this.controller = controller;
            this.Key = key;
        }

        public string Key { get; private set; }

        public string Value
        {
            get { return this.value; }
            set
            {
                // The field is stored before the table is touched, so the getter returns the new
                // value even when the key was just removed.
                this.value = value;
                // Null and "" both remove the key instead of storing a blank option.
                if (!string.IsNullOrEmpty(value))
                {
                    this.controller.Options[this.Key] = value;
                }
                else
                {
                    this.controller.Options.Remove(this.Key);
                }
                // The notice the aspect raises for the setter when woven; Delete clears a row through it.
                Post.Cast<ControllerOptionEditorViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("Value");
            }
        }

        public void NotfityPropertyChanged()
        {
            Post.Cast<ControllerOptionEditorViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("Value");
            Post.Cast<ControllerOptionEditorViewModel, IHaveOnPropertyChangedMethod>(this).OnPropertyChanged("IsEnabled");
        }

        public bool IsSelected { get; set; }

        public bool IsEnabled { get; set; }
    }
}
