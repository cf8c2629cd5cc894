/*
 * Shows a gift egg holding a randomly chosen unlockable universe and lets the player break it
 * open. Update counts clicks spaced by clickBuffer. The first two play hit animations and crack
 * the egg material. The third breaks the egg, unlocks the universe, charges the unlock points and
 * saves it as the last universe. Between clicks, idle move animations fire at random. Explosion
 * pieces arrive through AddPieces, and ButtonContinue closes the OpenEgg menu.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using DesignPatterns;
using Utils;
using Cores;
using Controlers;
using Universes;
using Cores.Settings;
using Cores.Saves.Clouds;
using Cores.Saves;
using Cores.Datas;

namespace GiftEggs
{
	public class GiftEgg : MonoBehaviour
	{
		[SerializeField]
		private Menus.OpenEgg menuOpenEgg;
		
		private Core core;
		private Controler controler;
		private Universes.Data universe;

		/// <summary>
		/// Counts accepted clicks: 1 and 2 crack the egg, and 3 opens it.
		/// </summary>
		private int clickNumber;
		/// <summary>
		/// Starts at -1, so clickLast + clickBuffer is below Time.time from the start and the first
		/// click is accepted at once.
		/// </summary>
		private float clickLast = -1f;

		[SerializeField]
		private float clickBuffer = 0.5f;
		private float randomMoveLast = -1f;

		[SerializeField]
		private float randomMoveBuffer = 1f;

		/// <summary>
		/// Chance, in percent, that a move animation plays each time the randomMoveBuffer interval
		/// passes.
		/// </summary>
		[SerializeField, Range(0, 100f)]
		private float randomMovePercent = 33f;

		[SerializeField]
		private GameObject groundCollider;
		
		[SerializeField]
		private SpriteRenderer sprite;

		private Animator animator;

		[SerializeField]
		private Transform explosionCenter;

		[SerializeField]
		private GameObject egg;
		private Material eggMaterial;

		[SerializeField]
		private Camera camera;

		[SerializeField]
		private GameObject shinyFx;
		private Animator fxAnimator;

		[SerializeField]
		private GameObject explosionFx;

		[SerializeField]
		private GameObject audioGameObject;

		private List<GameObject> pieces = new List<GameObject>();

		private bool eggOpened;


		public Vector3 ExplosionCenter { get { return explosionCenter.position; } }
		public GameObject ExplosionFx { get { return explosionFx; } }


		public void Awake()
		{
			animator = GetComponent<Animator>();
			core = Singleton<Core>.Instance;
			controler = Controler.Instance;

			audioGameObject.SetActive(Cores.Settings.Manager.Instance.SoundEnabled);
		}

		public void Start()
		{
			var datas = core.UniverseList.ListUnlockable;
			// On test si il y a des universes dispo à debloquer
			if (datas.Count > 0)
			{
				universe = datas.Random();
				sprite.sprite = universe.Icon;
				menuOpenEgg.UniverseTitle.text = universe.Title;

				var renderer = egg.GetComponent<Renderer>();
                    // On défini si on a un renderer de disponible
                if (renderer)
                {
                    renderer.material = universe.GiftEggMaterial;
                    // Reading material back returns the renderer's own instance, so the crack
                    // flags set later change only this egg.
                    this.eggMaterial = renderer.material;
                }
			}
			fxAnimator = shinyFx.GetComponent<Animator>();
		}

		public void Update()
		{
			// On clique sur l'oeuf si il y a le buffer adapté et qu'on a pas encore casser l'oeuf
			if (universe != null && controler.ClickEgg() && clickLast + clickBuffer < Time.time && !eggOpened)
			{
				menuOpenEgg.TouchScreen();

				clickLast = Time.time;

				clickNumber++;
				if (clickNumber < 3)
				{
					
					// clickNumber is 1 or 2 here, so the trigger is Hit0 and then Hit1.
					animator.SetTrigger("Hit" + (clickNumber - 1) % 4); // Attention à la modification %XX si on ajoute des trigger de hit
					// Only one crack flag is on at a time: A after the first hit, B after the
					// second.
					if (clickNumber == 1)
					{
						eggMaterial.SetInt("_CrackA", 1);
						eggMaterial.SetInt("_CrackB", 0);
					}
					else
					{
						eggMaterial.SetInt("_CrackA", 0);
						eggMaterial.SetInt("_CrackB", 1);
					}
				}
				else
				{
					// Set first, so later clicks can never open the egg again.
					eggOpened = true;
					animator.SetTrigger("Broke");

					shinyFx.transform.SetParent(sprite.transform, true);
					shinyFx.transform.position = new Vector3(0f, -1f, 10f);
					shinyFx.transform.localScale = new Vector3(10f, 10f, 10f);

					var explosion = Instantiate(explosionFx);
					explosion.transform.SetParent(transform, false);
					explosion.transform.position = new Vector3(0f, 0.5f, 0f);
					eggMaterial.SetInt("_CrackA", 0);
					eggMaterial.SetInt("_CrackB", 0);
					egg.SetActive(false);

					menuOpenEgg.EggOpened();
					if (fxAnimator)
					{
						fxAnimator.SetTrigger("EggOpened");
					}

					universe.Unlock();
					// Deducts PointsToUnlockUniverse from the score and reports the same amount to
					// the cloud save manager.
					core.RemoveScore(Cores.Datas.Data.PointsToUnlockUniverse, 0.5f);
					Singleton<Cores.Saves.Clouds.Manager>.Instance.IncrementPointUse(Cores.Datas.Data.PointsToUnlockUniverse);

					Cores.Saves.Universe.SetLastUniverseName(universe.name);
				}
			}
			else if (universe != null && clickLast + clickBuffer < Time.time && randomMoveLast + randomMoveBuffer < Time.time)
			{
				// On déplace l'oeuf aléatoirement
				randomMoveLast = Time.time;
				// This branch runs only when no click was taken and both buffers have passed. With
				// 33 percent, about one check in three passes, and the int Range(0, 2) picks Move0
				// or Move1.
				if (UnityEngine.Random.Range(0f, 100f) <= randomMovePercent)
				{
					animator.SetTrigger("Move" + UnityEngine.Random.Range(0, 2));
				}
			}
		}

		// Method qui ajoute des pieces cassable
        public void AddPieces(GameObject[] _gameObjects)
        {
            pieces.AddRange(_gameObjects);
        }


		public void ButtonContinue()
		{
			// Uses no delay and hands the click's callback to menuOpenEgg.Finish after the finish
			// triggers.
			EventSystemManager.Click(_callback => 
			{
				animator.SetTrigger("Finish");
				if (fxAnimator)
				{
					fxAnimator.SetTrigger("Finish");
				}
				menuOpenEgg.Finish(_callback);
			}, 0f);
		}
	}
}
