/*
 * Wraps a serialized UnityEvent so other code can add or remove handlers at runtime and fire all
 * of them, including any set in the inspector, through Execute.
 */
#region Using Directives
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
#endregion

namespace EscapeSystem {
	/// <summary>
	/// - イベント登録.
	/// </summary>
	public class AddEventSystem : MonoBehaviour {
		#region Variable
		/// <summary>
		/// Handlers added here by AddEvent exist only at runtime and are not saved with the object.
		/// </summary>
		[SerializeField]
		private UnityEvent	addevent;
		#endregion

		/// <summary>
		/// - イベント登録.
		/// </summary>
		public void AddEvent(UnityAction unityaction) {
			this.addevent.AddListener(unityaction);
		}
		
		/// <summary>
		/// - イベント削除.
		/// </summary>
		public void RemoveEvent(UnityAction unityaction) {
			this.addevent.RemoveListener(unityaction);
		}
		
		/// <summary>
		/// - イベント実行.
		/// </summary>
		public void Execute() {
			this.addevent.Invoke();
		}
	}
}
