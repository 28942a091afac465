/*
 * A fake IPamService for tests: it answers id queries from a table keyed by host type, records
 * with boolean flags which of Register, Add, Remove, Update and Load were called, and pushes
 * property values into artifacts on Load. Register ties into both loading tables: it checks the id
 * against QueryArtifactIds for the host, then stores the id as "Name" in the shared simple table
 * and in a new per-artifact table, so a later Load gives the artifact that name. Tests fill the
 * public dictionaries before the code under test runs and read the flags and PropertiesForUpdating
 * afterwards; UseSimpleLoading picks which table Load reads.
 */
namespace Gets.UnitTests.BusinessLogic.Pam.Mocks {
    using Gets.BusinessLogic.Pam.InternalApi;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.Contracts;
    using System.Linq;

    public class PamServiceMock: IPamService{

        /// <summary>
        /// Dictionary that emulates the use of 'QueryArtifactIds' method on PamService
        /// </summary>
        public Dictionary<Type, List<String>> QueryArtifactIdsField = new Dictionary<Type, List<String>>();
        /// <summary>
        /// Looks up the list by the host's runtime type, and a null host is looked up under
        /// ProjectRepository. For example, with ProjectRepository mapped to {"Project1"}, a null
        /// host returns that list, while a Group host with no entry gets an empty array, so the
        /// result is never null. The stored list itself is returned, so later changes to
        /// QueryArtifactIdsField show through.
        /// </summary>
        public IEnumerable<string> QueryArtifactIds(IPropertiesProvider hostArtifact) {
            Contract.Ensures(Contract.Result<IEnumerable<string>>() != null);
            IEnumerable<string> returnValue;
            if (hostArtifact == null) {
                 if (QueryArtifactIdsField.ContainsKey(typeof(ProjectRepository))) {
                    returnValue = QueryArtifactIdsField[typeof(ProjectRepository)];
                }
                else {
                    returnValue = new string[] { };
                }
            }
            else {
                 if (QueryArtifactIdsField.ContainsKey(hostArtifact.GetType())) {
                    returnValue = QueryArtifactIdsField[hostArtifact.GetType()];
                }
                else {
                    returnValue = new string[] { };
                }
            }
           
     
            return returnValue;
        }


        /// <summary>
        /// Set true by Register; the public setter lets a test reset it.
        /// </summary>
        private bool isRegistred = false;

        public bool IsRegistred {
            get { return isRegistred; }
            set { isRegistred = value; }
        }

        public Dictionary<string, object> PropertiesForUpdating = new Dictionary<string, object>();

        public void Register(Gets.BusinessLogic.Pam.InternalApi.IPropertiesProvider hostArtifact, string artifactId, Gets.BusinessLogic.Pam.InternalApi.IPropertiesProvider artifact) {
            Contract.Requires<ArgumentNullException>(artifact != null, "artifact");
            Contract.Requires<ArgumentNullException>(artifactId != null, "artifactId");

            // Only ids that QueryArtifactIds reports for this host can be registered; for example
            // "Group2" under a Project host mapped to {"Group1"} throws PamException before
            // anything is stored.
            if (!QueryArtifactIds(hostArtifact).Contains(artifactId)) {
                throw new Gets.BusinessLogic.Pam.PamException();
            }
            // The simple table holds one shared "Name", so each registration overwrites the
            // previous id. The per-artifact entry is replaced with a fresh dictionary holding only
            // the name, which drops any values preset for that artifact.
            SimplePropertiesForLoading["Name"] = artifactId;
            PropertiesForLoading[artifact] = new Dictionary<string, object>();
            PropertiesForLoading[artifact]["Name"] = artifactId;
            isRegistred = true;
        }

        private bool isAdded = false;

        public bool IsAdded {
            get { return isAdded; }
            set { isAdded = value; }
        }
        /// <summary>
        /// Only records the call; hostArtifact and relatedArtifacts are not read.
        /// </summary>
        public void Add(Gets.BusinessLogic.Pam.InternalApi.IPropertiesProvider hostArtifact, Gets.BusinessLogic.Pam.InternalApi.IPropertiesProvider artifact, IEnumerable<Gets.BusinessLogic.Pam.InternalApi.IPropertiesProvider> relatedArtifacts) {
            Contract.Requires<ArgumentNullException>(artifact != null, "artifact");
            isAdded = true;
        }

        private bool isRemoved = false;

        public bool IsRemoved {
            get { return isRemoved; }
            set { isRemoved = value; }
        }
        public void Remove(Gets.BusinessLogic.Pam.InternalApi.IPropertiesProvider artifact) {
            Contract.Requires<ArgumentNullException>(artifact != null, "artifact");
            isRemoved = true;
        }

        private bool isUpdated = false;

        public bool IsUpdated {
            get { return isUpdated; }
            set { isUpdated = value; }
        }
        /// <summary>
        /// Copies current values back from the artifact only for names already present as keys in
        /// PropertiesForUpdating, so a test must preset each key it wants to capture; other names
        /// are ignored.
        /// </summary>
        public void Update(Gets.BusinessLogic.Pam.InternalApi.IPropertiesProvider artifact, IEnumerable<string> propertyNames) {
            Contract.Requires<ArgumentNullException>(artifact != null, "artifact");
            Contract.Requires<ArgumentNullException>((propertyNames != null) && !propertyNames.Any(string.IsNullOrEmpty), "propertyNames");
            isUpdated = true;
            foreach (string name in propertyNames) {
                if (PropertiesForUpdating.ContainsKey(name)) {
                    PropertiesForUpdating[name] = artifact.GetValue(name);
                }
            }
            
        }
        

        private bool isLoaded = false;

        public bool IsLoaded {
            get { return isLoaded; }
            set { isLoaded = value; }
        }

        /// <summary>
        /// Dictionary in order to examine the Load method on PamService
        /// </summary>
        public Dictionary<IPropertiesProvider, Dictionary<string, object>> PropertiesForLoading = new Dictionary<IPropertiesProvider, Dictionary<string, object>>();

        /// <summary>
        /// Dictionary for simple load. When you need to load without testing resultats, you can
        /// use SimplePropertiesForLoading instead of PropertiesForLoading
        /// </summary>
        public Dictionary<string, object> SimplePropertiesForLoading = new Dictionary<string, object>();

        /// <summary>
        /// True by default, so Load reads the shared SimplePropertiesForLoading for every artifact.
        /// False makes it read the artifact's own PropertiesForLoading entry, which lets two
        /// artifacts get different values, such as the separate names Register stores.
        /// </summary>
        public bool UseSimpleLoading = true;

        /// <summary>
        /// Only requested names found in the chosen table reach SetValue; missing names leave the
        /// artifact untouched, and in per-artifact mode an artifact with no entry gets nothing.
        /// Values are handed to SetValue as stored, whatever their type.
        /// </summary>
        public void Load(IPropertiesProvider artifact, IEnumerable<string> propertyNames) {
            Contract.Requires<ArgumentNullException>(artifact != null, "artifact");
            Contract.Requires<ArgumentNullException>((propertyNames != null) && !propertyNames.Any(string.IsNullOrEmpty), "propertyNames");
            isLoaded = true;
            if (UseSimpleLoading) {
                foreach (string name in propertyNames) {
                    if (SimplePropertiesForLoading.ContainsKey(name)) {
                        artifact.SetValue(name, SimplePropertiesForLoading[name]);
                    }
                }
            }
            else {
                if (PropertiesForLoading.ContainsKey(artifact)) {
                    Dictionary<string, object> properties = PropertiesForLoading[artifact];
                    foreach (string name in propertyNames) {
                        if (properties.ContainsKey(name)) {
                            artifact.SetValue(name, properties[name]);
                        }
                    }
                }
            }
            
        }

        
        /// <summary>
        /// Represents a list of related artifact to given
        /// </summary>
        public List<IPropertiesProvider> RelatedArtifacts = new List<IPropertiesProvider>();
        public IEnumerable<IPropertiesProvider> GetRelatedArtifacts(string artifactId, IPropertiesProvider hostArtifact) {
            Contract.Requires<ArgumentException>(!string.IsNullOrEmpty(artifactId), "artifactId");
            Contract.Ensures(Contract.Result<IEnumerable<IPropertiesProvider>>() != null);
            // Returns the same RelatedArtifacts list for every id and host; the arguments only
            // feed the contract checks.
            var returnValue = RelatedArtifacts as IEnumerable<IPropertiesProvider>;
            return returnValue;
        }

        public string GetArtifactId(IPropertiesProvider artifact) {
            // Returns an empty string for every artifact.
            return string.Empty;
        }
    }
}
