/*
 * Collects the presence profiles of a presence template, and separately their names in each
 * language. Add appends profiles to Items, which both enumerators walk. AddAdminPatternName fills
 * a two-level map keyed first by language and then by profile ID, and no link to Items is checked.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace CALBEREL.Atlas.Visualization.Config.Template {

	/// <summary>
	/// Die Präsenzprofile einer Präsenzvorlage, mit den Namen jedes Profils in jeder Sprache
	/// </summary>
	[Serializable]
	public class CFGTemplatePresencePresenceProfiles : ATVisualParamObject, IEnumerable<CFGTemplatePresencePresenceProfile> {
		#region Properties

		public List<CFGTemplatePresencePresenceProfile> Items { get; private set; } = new List<CFGTemplatePresencePresenceProfile>();

		/// <summary>
		/// Sprache -> (Profil-ID -> Name)
		/// </summary>
		public Dictionary<string, Dictionary<string, string>> AdminPatternNames { get; private set; } = new Dictionary<string, Dictionary<string, string>>();

		#endregion // Properties

		#region Public instance methods

		public void Add(CFGTemplatePresencePresenceProfile a_profile){
			Items.Add(a_profile);
		}

		public void AddAdminPatternName(string a_language, string a_patternId, string a_name){
			Dictionary<string, string> names;

			// The inner map for a language is created on first use, so callers need no setup per
			// language.
			if(!AdminPatternNames.TryGetValue(a_language, out names)){
				names = new Dictionary<string, string>();
				AdminPatternNames.Add(a_language, names);
			}

			// Indexer assignment replaces an earlier name: ("de","p1","A") then ("de","p1","B")
			// leaves "B".
			names[a_patternId] = a_name;
		}

		public IEnumerator<CFGTemplatePresencePresenceProfile> GetEnumerator(){
			return Items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator(){
			return GetEnumerator();
		}

		#endregion // Public instance methods
	}
}
