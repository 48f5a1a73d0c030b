using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GaldaLor.Synergy.Core.Aspects;
using GaldaLor.Synergy.Core.ModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.Interface.View;
using GaldaLor.Synergy.StorageDesignStudio.ViewModelSupport;
using GaldaLor.Synergy.StorageDesignStudio.UILibrary;

namespace GaldaLor.Synergy.StorageDesignStudio.Interface.ViewModel
{
    // view model that displays the editor currently in use
    [AutoNotifyPropertyChanged]
    public partial class SDSDisplayViewModel : IDisposable
    {
        #region Private Fields

        /// We keep a cache of views for better performance.  This cache maps from the editor class object to the view object.
        /// Our cache may grow over time, as it never gets purged.
        readonly Dictionary<Type, UserControl> viewCache;

        // our editor that we're currently editing.  whenever an editor is set, this will be non-null,
        // and our 'EditorControl' property is non-null as well.
        IEditModelObjects editor;

        // action to call when editing starts
        Action onFirstEdit;

        // indicator whether our editor is about to editing a new object
        bool editorTargetIsNew;

        #endregion Private Fields

        #region View-Model Interface Properties

        /// <summary>
        /// Sets ShowWelcomePage.
        /// </summary>
        public Action ShowWelcomePage { private get; set; }

        /// View
        /// is visible if we have a displayable object title.
        /// Else it's collapsed.  Truth table:
        ///
        /// +-----------------+------------+
        /// | has title       | visibility |
        /// +-----------------+------------+
        /// |       T         |    V       |
        /// +-----------------+------------+
        /// |       F         |    C       |
        /// +-----------------+------------+
        public Visibility VisibilityOfTitleAndButtonArea { get; private set; }

        /// The current view of the editor that we're currently editing.
        /// If we have no current editor, it is null.
        public UserControl EditorControl { get; set; }

        /// The title that we display in our view.
        public string DisplayTitle { get; private set; }

        #endregion View-Model Interface Properties

        #region Constructor, Dispose

        public SDSDisplayViewModel(IProvideUndo undoProvider)
        {
            viewCache = new Dictionary<Type, UserControl>();
            VisibilityOfTitleAndButtonArea = Visibility.Collapsed;
        }

        #endregion Constructor, Dispose

        #region Used by EditorsListViewModel to pass us the editor

        // editor is nonull whenever the editor is in edit. Requires various kinds of servicing then.
        public bool SetEditor(IEditModelObjects editor, bool editorTargetIsNew = false, Action onFirstEdit = null)
        {
            // We're quite aggresive in changing the state of editors.  This could cause an editor to not be finalised
            // so we just go through here and tell the editor we're possibly changed.  Occasionally this results in
            // extra calls to the editor to finalise but we're better off doing that than allowing the editor
            // to not be finalised and changes lost!!!!
            if (this.editor != null)
            {
                // Ending the edit may clear this.editor through re-entrant calls, so it is checked
                // again before disconnecting.
                this.editor.EndEdit(   );
                if (this.editor != null)
                {
                    // the editor may have been cleared while ending the edit, e.g. when its validation
                    // failed and the user chose to cancel.

                    DisconnectFromOldEditorAndDisposeItIfNecessary();
                }
            }

            // The new editor is stored before switching, because the helpers below read
            // this.editor rather than their argument.
            this.editor = editor;
            if (editor != null)
            {
                SwitchToOurNewEditor(editorTargetIsNew, onFirstEdit);
            }
            else
            {
                SwitchToNoEditor();
            }
            return true;
        }

        /// Disposes our editor, and assures that the editor knows it is no longer being edited.
        /// Requires that 'this.editor' is nonull.
        private void DisconnectFromOldEditorAndDisposeItIfNecessary()
        {
            // Detaching the data context first keeps a cached view from binding to an editor that
            // is about to be disposed.
            this.EditorControl.DataContext = null;
            if    (this.editor is IDisposable)
            {
                ((IDisposable)this.editor).Dispose();
            }
            // Clearing the field lets Dispose and the next SetEditor skip an editor that is
            // already disconnected.
            this.editor = null;
        }

        private bool HasDiplayableObjectTitle
        {
            // Null and empty titles differ here: a null title hides the title area, while an empty
            // title still counts as displayable.
            get { return editor.DoesDisplayObjectTitle && editor.ObjectTitle != null; }
        }

        private void    SwitchToOurNewEditor(bool editorTargetIsNew, Action onFirstEdit)
        {
            this.editorTargetIsNew = editorTargetIsNew;
            this.onFirstEdit       = onFirstEdit;
            this.DisplayTitle      = HasDiplayableObjectTitle ? this.editor.ObjectTitle : string.Empty;

            VisibilityOfTitleAndButtonArea = HasDiplayableObjectTitle
                                                                    ? Visibility.Visible
                                                                    : Visibility.Collapsed;
            // Editors of the same runtime type share one view instance, so only its DataContext
            // changes between them.
            EditorControl = CreateView_WithCaching(editor);
            EditorControl.DataContext = this.editor;
            // The unwoven aspect raises nothing for the title, its visibility and the editor.
            OnPropertyChanged(string.Empty);
            this.StartEditing();
        }

        private UserControl CreateView_WithCaching(IEditModelObjects editor)
        {
            Type type = editor.GetType();
            // CreateView runs only once per editor type; later editors of that type get the cached
            // control, whatever state it was left in.
            if (!viewCache.ContainsKey(type))
            {
                viewCache[type] = editor.CreateView();
            }
            return viewCache[type];
        }

        private void SwitchToNoEditor()
        {
            VisibilityOfTitleAndButtonArea = Visibility.Collapsed;

            editor                  = null;
            onFirstEdit             = null;
            editorTargetIsNew       = false;
            DisplayTitle            = string.Empty;

            // Clearing the control as well as the editor keeps the rule that both are null or both
            // are set.
            EditorControl = null;
            OnPropertyChanged(string.Empty);

            // The welcome page is optional; with no callback assigned, the area is simply left
            // empty.
            if (ShowWelcomePage != null)
            {
                ShowWelcomePage();
            }
        }

        private void StartEditing()
        {
            if (this.onFirstEdit != null)
            {
                // The callback runs before BeginEdit and is cleared right away, so it fires at
                // most once per SetEditor call that supplied it.
                this.onFirstEdit();
                this.onFirstEdit = null;
            }
            this.editor.BeginEdit();
        }

        public void Dispose()
        {
            // Disposal only disconnects the current editor; cached views stay in the dictionary.
            if (editor != null)
            {
                DisconnectFromOldEditorAndDisposeItIfNecessary();
            }
        }

        #endregion Used by EditorsListViewModel to pass us the editor
    }
}
