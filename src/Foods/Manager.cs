using System.Collections.Generic;
using UnityEngine;
using DesignPatterns;

using Cores;
using Foods;
using Cores.Cameras;
using Universes;
using Players;

namespace Foods
{
	/// <summary>
	/// Keeps a fixed pool of pre-instantiated foods plus one gift, and spawns them on the visible
	/// side of the planet at a pace set by a curve of how many foods are already in play.
	/// </summary>
	public class Manager : SingleMonoBehavior<Manager>
	{
		// Variables d'état
		//##################################################
		// Variable qui gère la dernière frame ou la nourriture a été spawner
		private float lastCreate = -1f;

		// Variable qui gère la distance maximum du spawn de la nourriture par rapport à l'univers et devient le minimum
		[SerializeField]
		private int foodCreationInstance = 15;

		// Variable qui est le multiplicateur qui sert pour apporter un mode hard au jeu (Plus la courbe de création de la nourriture est rapide)
		[SerializeField]
		private float hardModeFactor = 0.25f;

		// Variable qui la plage des angles ou les nourritures peuvent se spawner
		[SerializeField]
		private Vector2 foodCreationCamAngle = new Vector2(20f, 80f);

		// Variable qui défini la plage de collision pour le spawn des nourritures
		[SerializeField]
		private Vector2 foodCreationCollisionDistanceRange = new Vector2(0.4f, 2f);

		// Variable qui défini en combien d'essaie le joueur doit atteindre pour miniser son spawn
		[SerializeField]
		private int foodCreationTryToMin = 8;

		// Variable qui défini la courbe de vitesse du spawn de la nourriture
		[SerializeField]
		private AnimationCurve foodCreationCurve;

		// Variable qui défini un cadeau à debloquer
		[SerializeField]
		private Food gift;
		private Food giftInstanciate;
		private bool giftActivated;
		//##################################################

		// Variable qui défini les nourritures
		//##################################################
		// Variable avec toute les versions des nourritures actuel disponible
		[SerializeField]
		private List<Food> foods = new List<Food>();

		// Variable avec les versions instancier des nourritures disponible
		private List<Food> foodInstanciates = new List<Food>();

		// Variable avec le nombre de nourriture qui sont en jeux actuellements
		private int foodInGame;

		// Variable avec la dernière frame ou la nourriture a été manger
		private int lastFoodEatenFrame = -1;
		//##################################################

		// Variable qui défini la création des nourritures
		//##################################################
		// Variable qui gère la création des nourritures si en pause
		private bool pauseCreation;

		// Variable avec le nombre d'essaie pour le spawn
		private int numberOfTry;
		//##################################################

		
		private Universe universe;
		private Player player;

		private Core core;
		private Game game;
		private Cam cam;


		public Food Gift { get { return gift; } }
		public int LastFoodEatenFrame { get { return lastFoodEatenFrame; } }
		public bool LastFoodEatenOnThisFrame { get { return lastFoodEatenFrame == Time.frameCount; } }


		// Méthode qui défini la pause de la génération des nourritures
		public void PauseCreation()
		{
			pauseCreation = true;
		}

		// Méthode qui défini le resume de la génération des nourritures
		public void UnpauseCreation()
		{
			this.pauseCreation = false;
		}


		public void Awake()
		{
			base.Awake();

			// On prend le singleton pour les états
			game = Game.Instance;
			core = Core.Instance;
			cam = Cam.Instance;
		}

		public void Start()
		{
			// On prend le singleton pour things
			universe = Universe.Instance;
			player = Player.Instance;

			// On instancie les nourritures
			// On défini la nourriture active du jeu au start au lieu de prendre la nourriture en runtime (Afin d'éviter les lags)
			for (int i = 0; i < foodCreationInstance; i++)
			{
				// Pool size equals foodCreationInstance, and Update indexes the pool up to that
				// count, so the two must stay equal after Start.
				foodInstanciates.Add(Instantiate(foods.Random(), transform));
			}
			// The gift is instantiated once here; giftActivated keeps it from being spawned a
			// second time in the same run.
			giftInstanciate = Instantiate(gift, transform);



			// On prévient que l'instanciation est fini
			universe.FoodLoaded();
		}

		public void Update()
		{	
			// Si on est pas en pause, que le jeu est lancé, que le nombre de nourriture en jeu est inférieur au nombre de nourriture max et que la courbe du temps à spawner est activé
			if (!pauseCreation && game.OnStateRun && foodInGame < foodCreationInstance && TimeToCreateFood())
			{
				// On test pour créer un shim en fonction du nombre de nourriture instancier et réactif (repasser outre la boucle si aucun shim ne peut être créer)
				var cptShimAvailables = 8;

				// At most 8 random positions are tried per frame, so a crowded planet costs a
				// bounded amount of work instead of looping until a free spot is found.
				while (cptShimAvailables > 0)
				{
					// On défini les variables de la zone de création
					// On défini la distance de la zone de détection en fonction du nombre de tentative
					var foodCreationCollisionRange = Mathf.Lerp(foodCreationCollisionDistanceRange.y, foodCreationCollisionDistanceRange.x, (float)numberOfTry / foodCreationTryToMin);

					// On test pour tout les éléments
					var randomPosition = Random.onUnitSphere * universe.PlanetRadius;

					// On vérifie que l'angle de la nourriture soit bien dans les angles possibles pour la création
					var angle = Vector3.Angle(cam.transform.forward, randomPosition);

					// Only positions between 20 and 80 degrees from the camera's forward axis
					// qualify, with the default range, so food appears on the part of the planet
					// the player can see.
					if (foodCreationCamAngle.Contain(angle))
					{
						// On vérifie qu'il n'y ai pas d'éléments trop proche pour la création
						// Autres nourritures ou magnets ou blocages
						var hitColliders = Physics.OverlapSphere(randomPosition, foodCreationCollisionRange, SmartTagsAndLayers.Layers.FoodTrigger.Mask | SmartTagsAndLayers.Layers.NoFoodTrigger.Mask | SmartTagsAndLayers.Layers.CollisionTrigger.Mask);

						// Spawning needs a clear sphere around the point; its radius shrinks from
						// y to x as numberOfTry grows. With the defaults, 0 failed frames gives 2,
						// 4 gives 1.2 and 8 gives 0.4. Past 8 the lerp clamps at 0.4.
						if (hitColliders.Length == 0)
						{
							// Resetting both here restarts the spawn timer and restores the widest
							// clearance radius after any success.
							lastCreate = Cores.Games.Time.CurrentPlay;
							numberOfTry = 0;

							Food foodInstanciate = null;
							if (!core.CurrentUniverse.UniversData.CosmeticUnlocked && !giftActivated)
							{
								// Gift odds grow with the square of score/10 against a 0..999
								// roll. A score of 100 gives 100 out of 1000, about 10%. From a
								// score of 320 on, 32 squared is 1024, so the gift always appears.
								var random = Random.Range(0, 1000);
								var value = Mathf.FloorToInt(game.Score / 10f); value *= value;

								// On vérifie qu'on peut faire apparaître un cadeau à debloquer
								if (value > random)
								{
									foodInstanciate = giftInstanciate;
									giftActivated = true;
								}
							}


							// On instancie une nourriture que l'on peut spawner
							if (foodInstanciate == null)
							{								
								for (int i = 0; i < foodCreationInstance; i++)
								{
									if (foodInstanciates[i].Available())
									{
										foodInstanciate = foodInstanciates[i];
										break;
									}
								}
							}

							// Si la nourriture est bien définie on l'active aux points que l'on a obtenu plus tôt
							if (foodInstanciate != null)
							{
								// The count goes up only when a pooled food was actually free; if
								// none is free, the spot is still used up and lastCreate is still
								// reset.
								foodInGame++;

								// The food is stood on the surface so that its up axis points away
								// from the planet centre, then spun by a random angle around that
								// axis.
								foodInstanciate.Initialize(randomPosition, Quaternion.AngleAxis(Random.Range(0f, 360f), randomPosition) * Quaternion.FromToRotation(Vector3.up, randomPosition));
							}

							break;
						}
					}

					cptShimAvailables--;
				}


				// Si aucune tentative n'a abouti on augmente le nombre d'essaie
				if (cptShimAvailables <= 0)
				{
					// The counter reaches this point only when all 8 tries failed; a success
					// breaks out with tries still left, so it does not count.
					numberOfTry++;
				}
			}
		}


		// Méthode appelée quand une nourriture est mangée
		public void FoodEaten()
		{
			// Must be called exactly once per eaten food, or foodInGame drifts from the pool and
			// spawning stalls or overfills.
			foodInGame--;

			lastFoodEatenFrame = Time.frameCount;
		}


		// Méthode qui défini si il il temps de creer une nourriture
		private bool TimeToCreateFood()
		{
			// The delay comes from the curve at the current food count. Hard mode multiplies it by
			// hardModeFactor, so with 0.25 food comes four times as often.
			return lastCreate + (game.HardMode ? hardModeFactor : 1f) * foodCreationCurve.Evaluate(foodInGame) < Cores.Games.Time.CurrentPlay;
		}
	}
}
