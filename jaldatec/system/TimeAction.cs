/*
 * Runs a callback over a delay and a duration, one step per frame. The caller drives it by calling
 * Update. Elapsed time starts negative and counts up through the delay. Each active step calls
 * OnUpdate and OnStep. A final step then deactivates the action and calls OnComplete.
 */
using UnityEngine;
using System;
using jaldatec.events;

namespace jaldatec.system
{
	public class TimeAction : EventDispatcher
	{
		public float duration;
		public float elapsed;
		protected Boolean _initialized;
		protected Boolean _active;
		public Action<TimeAction> OnStep;

		public TimeAction(float p_delay, float p_duration):base()
		{
			this.duration = p_duration;
			// For example, a delay of 0.5 and a duration of 2 start elapsed at -0.5, so steps run
			// while elapsed climbs from 0 to 2.
			this.elapsed = -p_delay;
			this._initialized = false;
			this._active = true;
		}

		public Boolean isComplete
		{
			// An action counts as complete only after its final step has run.
			get { return !this._active && this.elapsed >= this.duration; }
		}

		public void Update()
		{
			if (!this._active) return;

			if (this.elapsed >= 0)
			{
				if (!this._initialized)
				{
					this.OnStart();
					this._initialized = true;
				}

				if (this.elapsed >= this.duration)
				{
					this.OnUpdate();
					this._active = false;
					if (this.OnStep != null) this.OnStep(this);
					this.OnComplete();
					return;
				}
				this.OnUpdate();
				if (this.OnStep != null) this.OnStep(this);
			}
			else
			{
				this.OnDelay();
			}

			this.elapsed += Time.deltaTime;
			// Clamping means that, for example, 1.95 plus a 0.1 frame becomes exactly 2, so the
			// final step sees elapsed equal to duration.
			if (this.elapsed >= this.duration) this.elapsed = this.duration;

		}

		protected virtual void OnDelay() { }
		protected virtual void OnStart() { }
		protected virtual void OnUpdate() { }
		protected virtual void OnComplete() { }
		public virtual void OnRemove() { }
	}
}
