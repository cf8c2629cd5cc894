using MovementEffects;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Players {
	/// <summary>
	/// The player's power: while active the player moves and turns faster and passes through the
	/// death colliders; collisions come back once the power ends and the head is clear of them.
	/// </summary>
	public class PowerDash : Power {
		[Header("Player")]
		[SerializeField] private float speedMoveFactor = 2;
		[SerializeField] private float speedRotationFactor = 2;
		[SerializeField] private float fadeDuration = 0.25f;

		private MovementEffects.CoroutineHandle coroutineHandleCollision;

		public override void ActivatePower(Action _callback = null) {
			Player player = GetComponent<Player>();
			Timing.KillCoroutines(coroutineHandleCollision);
			player.SpeedMoveFactorDesired(speedMoveFactor, fadeDuration);
			player.SpeedRotationFactorDesired(speedRotationFactor, fadeDuration);
			player.CollisionActivate(false);
			player.PlayerComponentsManager.Power();
			if (_callback != null) {
				_callback();
			}
		}

		public override void DeactivatePower(Action _callback = null) {
			Player player = GetComponent<Player>();
			player.SpeedMoveFactorDesired(1, fadeDuration);
			player.SpeedRotationFactorDesired(1, fadeDuration);
			coroutineHandleCollision = Timing.RunCoroutine(CollisionActivateWhenClear(player));
			if (_callback != null) {
				_callback();
			}
		}

		IEnumerator<float> CollisionActivateWhenClear(Player _player) {
			// Ending the power inside a death collider does not kill at once: collisions come back
			// on the first frame the head is out of every death collider.
			while (_player.InCollision) {
				yield return Timing.WaitForOneFrame;
			}
			_player.CollisionActivate(true);
		}

		public override void ResetPower(Action _callback = null) {
			if (_callback != null) {
				_callback();
			}
		}

		public override void DeathResetPower(Action _callback = null) {
			Player player = GetComponent<Player>();
			Timing.KillCoroutines(coroutineHandleCollision);
			player.SpeedMoveFactorDesired(1, 0);
			player.SpeedRotationFactorDesired(1, 0);
			player.CollisionActivate(true);
			if (_callback != null) {
				_callback();
			}
		}

		public override void UpdatePower() {
		}
	}
}
