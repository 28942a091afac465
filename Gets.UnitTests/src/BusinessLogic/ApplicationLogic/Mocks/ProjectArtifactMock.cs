/*
 * Stands in for a project artifact in unit tests. Most members return fixed or current-time
 * values, while Comment's setter and the Commit, Rollback, Remove and Load methods only register
 * their call name with the inherited logger, so tests can check what was invoked. Name is the only
 * stored text and starts empty, and Project and State are plain stored properties. ProjectMock and
 * TestSequenceMock derive from it, so this constructor runs first for them too and raises both
 * change events once.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using Gets.BusinessLogic.Pam;
using System.ComponentModel;
namespace Gets.UnitTests.BusinessLogic.ApplicationLogic.Mocks
{
    internal class ProjectArtifactMock : IncomingCallsLogger, IProjectArtifact
    {
        /// <summary>
        /// Attaches do-nothing handlers so neither event is null, then raises each once with a null
        /// sender; the null check always passes here because a handler was just added.
        /// </summary>
        public ProjectArtifactMock()
        {
            // Starts Name as empty rather than null so the getter's non-null postcondition holds
            // before any set.
            Name = String.Empty;

            PropertyChanged += (sender, args) => String.Empty.ToString();
            StateChanged += (sender, args) => String.Empty.ToString();

            if (PropertyChanged != null)
            {
                PropertyChanged(null, new PropertyChangedEventArgs(""));
                StateChanged(null, EventArgs.Empty);
            }
        }

        #region IProjectArtifact Members

        public IProject Project
        {
            get;
            set;
        }
        
        public event EventHandler StateChanged;
        
        public event PropertyChangedEventHandler PropertyChanged;
        
        public string Author
        {
            get 
            {
                string result = "Author";
                System.Diagnostics.Contracts.Contract.Ensures(result != null);
                return result;
            }
        }
        
        public string Comment
        {
            get
            {

                String result = "Comment";
                System.Diagnostics.Contracts.Contract.Ensures((null != (result)));
                return result;
            }
            // The value is checked for null and then discarded; only the call name is registered,
            // so Comment keeps reading "Comment".
            set
            {
                System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>((value != null), "value");
                registerCall("set_Comment");
            }
        }

        /// <summary>
        /// Reads the clock on every access, so two reads can return different times.
        /// </summary>
        public DateTime CreationDate
        {
            get { return DateTime.Now; }
        }

        public DateTime LastModificationDate
        {
            get { return DateTime.Now; }
        }

        private String name;

        public string Name
        {
            get
            {
                String result = this.name;
                System.Diagnostics.Contracts.Contract.Ensures((null != (result)));
                return result;
            }
            set
            {
                System.Diagnostics.Contracts.Contract.Requires<ArgumentNullException>((value != null), "value");
                name = value;
            }
        }

        public string FullPath
        {
            get
            {
                String result = string.Empty;
                System.Diagnostics.Contracts.Contract.Ensures((null != (result)));
                return result;
            }
        }

        public Gets.BusinessLogic.Pam.ProjectArtifactState State
        {
            get;
            set;
        }
        
        public void Commit()
        {
            registerCall("Commit");
        }
        
        public void Rollback()
        {
            registerCall("Rollback");
        }
        
        public void Remove()
        {
            registerCall("Remove");
        }
        
        public void Load()
        {
            registerCall("Load");
        }

        #endregion

        #region ICompositeArtifact Members

        public IEnumerable<IProjectArtifact> Children
        {
            get { throw new NotImplementedException(); }
        }

        #endregion
    }
}
