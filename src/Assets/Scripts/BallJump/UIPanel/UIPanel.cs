using UnityEngine;

namespace BallJump
{
	/// <summary>
	/// Base for the panels UIManager stacks. All four hooks do nothing by default.
	/// </summary>
	public class UIPanel : MonoBehaviour
	{
		// Use this for initialization
		void Start ()
		{

		}

		// Update is called once per frame
		void Update ()
		{
		}

		public virtual void OnEnter() {

		}

		public virtual void OnPause() {

		}

		public virtual void OnResume() {

		}

		public virtual void OnExit() {

		}
	}
}
