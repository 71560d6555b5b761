// A level's track, built in code: the generator with the prefabs an inspector would give it (the
// platform, coins, power-ups, obstacles, enemies and a scenario), each with its appearance rules.
using System;
using System.Collections.Generic;
using InfiniteRunner;
using InfiniteRunner.Game;
using InfiniteRunner.InfiniteGenerator;
using InfiniteRunner.InfiniteObjects;
using InfiniteRunner.Player;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>
	/// Builds the track's generator and gives it five prefab arrays: platforms, coins, power-ups,
	/// obstacles and scenarios. The tutorial flag only adds prompt obstacles. Each prefab's tree is
	/// filled last, after all of its fields are set.
	/// </summary>
	static void Track(bool tutorial)
	{
		// The manager, history and generator share one Track object.
		InfiniteObjectGenerator generator = Obj("Track", null, typeof(InfiniteObjectManager), typeof(InfiniteObjectHistory), typeof(InfiniteObjectGenerator)).GetComponent<InfiniteObjectGenerator>();
		GameObject platform = Model("Road", typeof(PlatformObject));
		platform.layer = LayerMask.NameToLayer("Platform");
		// There is a single platform prefab, the road, on the Platform layer.
		generator.platformPrefabs = new[] { platform };

		GameObject coin = Collidable("Coin", 1f, typeof(CoinObject), typeof(BoxCollider));
		coin.layer = LayerMask.NameToLayer("Coin");
		// A piece of THC counts as THC, and comes rarer than coins.
		GameObject thc = Collidable("THC", 0.1f, typeof(CoinObject), typeof(BoxCollider));
		thc.layer = coin.layer;
		// primaryCoins false is what tells THC apart from coins. The layer is shared.
		thc.GetComponent<CoinObject>().primaryCoins = false;
		generator.coinPrefabs = new[] { coin, thc };

		// Three power-ups, each a Collidable at 0.3. Their names come from the enum: PowerUpLaser,
		// PowerUpCoinMagnet and PowerUpShield.
		generator.powerUpPrefabs = new[] { PowerUp(PowerUpTypes.Laser), PowerUp(PowerUpTypes.CoinMagnet), PowerUp(PowerUpTypes.Shield) };

		// The obstacle weights are barrier 0.4; wall, pit, ramp and car 0.2; bend 0.1; goon 0.3;
		// and boss and digger 0.05.
		GameObject barrier = Collidable("Barrier", 0.4f, typeof(ObstacleObject), typeof(BoxCollider));
		// The barrier's death trigger sits on a child named Hit, while the wall carries
		// DeathTrigger on itself.
		Obj("Hit", barrier.transform, typeof(DeathTriggerObjectCollision));
		GameObject wall = Collidable("Wall", 0.2f, typeof(ObstacleObject), typeof(BoxCollider), typeof(DeathTrigger));
		GameObject pit = Collidable("Pit", 0.2f, typeof(ObstacleObject), typeof(DeathTriggerPit));
		GameObject ramp = Collidable("Ramp", 0.2f, typeof(ObstacleObject), typeof(JumpTrigger), typeof(RampScript));
		GameObject bend = Collidable("Bend", 0.1f, typeof(ObstacleObject), typeof(BlockTurnTrigger));
		GameObject car = Collidable("Car", 0.2f, typeof(MovingObstacleObject), typeof(BoxCollider));
		// The car's forwardSpeed is -5, the opposite sign to the goon's 5.
		car.GetComponent<MovingObstacleObject>().forwardSpeed = -5f;
		// The bumper trigger's parent is the car's own MovingObstacleObject.
		Obj("Bumper", car.transform, typeof(MovingObstacleTrigger)).GetComponent<MovingObstacleTrigger>().parent = car.GetComponent<MovingObstacleObject>();
		Obj("Hit", car.transform, typeof(DeathTriggerObjectCollision));
		// Nine regular obstacles. The tutorial prompts are appended after them.
		List<GameObject> obstacles = new List<GameObject> { barrier, wall, pit, ramp, bend, car, Goon(), Boss(), Digger() };
		// The tutorial level's prompts wait along the road, one after another every 80 units.
		TutorialStep[] steps = tutorial ? new[] { TutorialStep.swipeLeft, TutorialStep.swipeRight, TutorialStep.swipeUp, TutorialStep.swipeDown, TutorialStep.attack, TutorialStep.goon } : new TutorialStep[0];
		for (int i = 0; i < steps.Length; i++)
		{
			// For step i, the first entry fixes float.MaxValue at exactly 30 + 80i, and the second
			// gives 0 from 31 + 80i on. So swipeLeft is forced at 30, swipeRight at 110, and so on
			// up to goon at 430. The 0f passed here is replaced by that list.
			GameObject prompt = Collidable("Tutorial" + steps[i], 0f, typeof(ObstacleObject), typeof(BoxCollider), typeof(TutorialTrigger));
			prompt.GetComponent<TutorialTrigger>().tutorialStep = steps[i];
			// Forced at its distance, never elsewhere.
			prompt.GetComponent<AppearanceProbability>().occurProbabilities.values = new List<DistanceValue>
			{
				new DistanceValue { startDistance = 30 + 80 * i, startValue = float.MaxValue, endDistance = 30 + 80 * i, endValue = float.MaxValue },
				new DistanceValue { startDistance = 31 + 80 * i, startValue = 0, endDistance = float.MaxValue, endValue = 0 },
			};
			obstacles.Add(prompt);
		}
		generator.obstaclePrefabs = obstacles.ToArray();
		// There is one scenario prefab, Roadworks.
		generator.scenePrefabs = new[] { Scenario() };
		foreach (GameObject[] prefabs in new[] { generator.platformPrefabs, generator.coinPrefabs, generator.powerUpPrefabs, generator.obstaclePrefabs, generator.scenePrefabs })
		{
			// FillTree runs on every prefab in all five arrays, the tutorial prompts included.
			foreach (GameObject prefab in prefabs) FillTree(prefab);
		}
	}

	/// <summary>A prefab with a placeholder 3D model (the art is not here).</summary>
	static GameObject Model(string name, params Type[] components)
	{
		GameObject g = Asset(name, components);
		// Every Model gets a MeshRenderer on top of the components it is given.
		g.AddComponent<MeshRenderer>();
		return g;
	}

	/// <summary>A collidable prefab that appears with that probability at every distance.</summary>
	static GameObject Collidable(string name, float probability, params Type[] components)
	{
		GameObject g = Model(name, components);
		AppearanceProbability appearance = g.AddComponent<AppearanceProbability>();
		appearance.occurProbabilities = Values(probability);
		// noOccurProbabilities starts as an empty list, not null.
		appearance.noOccurProbabilities = new DistanceValueList { values = new List<DistanceValue>() };
		return g;
	}

	static DistanceValueList Values(float value)
	{
		// One segment runs from distance 0 to float.MaxValue with the same value at both ends. So
		// Values(0.3f) is 0.3 everywhere, and Values(0f) is 0 everywhere.
		return new DistanceValueList { values = new List<DistanceValue> { new DistanceValue { startDistance = 0, startValue = value, endDistance = float.MaxValue, endValue = value } } };
	}

	/// <summary>A rule that keeps the object from appearing again within that distance of its last appearance.</summary>
	static void AtMostEvery(GameObject g, int distance)
	{
		CollidableAppearanceRules rules = g.AddComponent<CollidableAppearanceRules>();
		// Called with 5000 for both the boss and the digger.
		rules.avoidRules.Add(new ScoreObjectCountRule(distance, false, 0, new DistanceValue { endDistance = float.MaxValue }, false));
	}

	static GameObject PowerUp(PowerUpTypes type)
	{
		GameObject g = Collidable("PowerUp" + type, 0.3f, typeof(PowerUpObject), typeof(BoxCollider), typeof(PowerUpAppearanceRules));
		// powerUpType stores the enum value as its int.
		g.GetComponent<PowerUpObject>().powerUpType = (int)type;
		return g;
	}

	/// <summary>A goon on a bike that drives at the player, shoots lasers and flies off when hit.</summary>
	static GameObject Goon()
	{
		GameObject g = Collidable("Goon", 0.3f, typeof(EnemyObstacleObject), typeof(BoxCollider));
		Obj("Body", g.transform, typeof(MeshRenderer));
		Obj("Hit", g.transform, typeof(DeathTriggerObjectCollision));
		EnemyObstacleObject goon = g.GetComponent<EnemyObstacleObject>();
		goon.laserSourceFlare = Obj("LaserFlare", g.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
		// Goon and boss lasers carry DeathTriggerEnemyBullet, while the rider's laser carries
		// DeathTriggerPlayerBullet.
		goon.laserPrefab = Laser(typeof(DeathTriggerEnemyBullet));
		goon.explosion = Model("Explosion", typeof(CrackedRoad));
		// 900 is 30 squared, and the shoot value below, 400, is 20 squared.
		goon.startMoveSquaredDistance = 900f;
		goon.lastSquareMagnitudeShoot = 400f;
		goon.forwardSpeed = 5f;
		goon.moveTowardsPlayer = true;
		goon.horizontalSpeed = 0.1f;
		goon.behaviour = GoonBehaviour.trackPlayerAndShoot;
		goon.isDestructible = true;
		return g;
	}

	static GameObject Laser(Type trigger)
	{
		return Model("Laser", typeof(laserBulletScript), trigger);
	}

	/// <summary>The boss runner: drives ahead of the player, slicks oil and takes hits.</summary>
	static GameObject Boss()
	{
		// The boss is the rarest enemy at 0.05, together with the digger.
		GameObject g = Collidable("Boss", 0.05f, typeof(EnemyObstacleObjectBossRunner), typeof(BoxCollider), typeof(Animation));
		EnemyObstacleObjectBossRunner boss = g.GetComponent<EnemyObstacleObjectBossRunner>();
		// thisAnimation is the Animation on the boss's own object.
		boss.thisAnimation = g.GetComponent<Animation>();
		boss.childTransform = Obj("Body", g.transform, typeof(MeshRenderer)).transform;
		boss.laserSourceFlare = Obj("LaserFlare", g.transform, typeof(MeshRenderer)).GetComponent<MeshRenderer>();
		boss.smokeParticleEffect = Obj("Smoke", g.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		boss.oilParticleSys = Obj("Oil", g.transform, typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		// The oil slick uses DeathTriggerPit, the same trigger as the pit obstacle.
		boss.oilPrefab = Model("OilSlick", typeof(DeathTriggerPit));
		boss.laserPrefab = Laser(typeof(DeathTriggerEnemyBullet));
		boss.explosion = Model("Explosion", typeof(CrackedRoad));
		// Values(0f) gives a z position of 0 at every distance.
		boss.bossZPositionByDistance = Values(0f);
		boss.startMoveSquaredDistance = 900f;
		// The boss's 900 is larger than the goon's 400, that is 30 squared against 20 squared.
		boss.lastSquareMagnitudeShoot = 900f;
		boss.forwardSpeed = 5f;
		boss.behaviour = BossBehaviour.shootUntilPlayerIdle;
		// The boss has health 3 and is destructible.
		boss.health = 3;
		boss.isDestructible = true;
		AtMostEvery(g, 5000);
		return g;
	}

	/// <summary>The spider digger: three clawed arms that attack the lanes and can be shot off.</summary>
	static GameObject Digger()
	{
		// The digger has a Rigidbody and no BoxCollider, unlike the other enemies.
		GameObject g = Collidable("Digger", 0.05f, typeof(SpiderDiggerObstacleObject), typeof(Rigidbody));
		SpiderDiggerObstacleObject digger = g.GetComponent<SpiderDiggerObstacleObject>();
		digger.startMoveSquaredDistance = 900f;
		digger.explosionArms = Model("Explosion", typeof(CrackedRoad));
		// Fill comes before the arms are read, because the loops below use leftArm, middleArm and
		// rightArm.
		Fill(digger);
		foreach (GameObject arm in new[] { digger.leftArm, digger.middleArm, digger.rightArm })
		{
			arm.AddComponent<MeshRenderer>();
		}
		int[] positions = { -1, 0, 1 };
		GameObject[] arms = { digger.leftArm, digger.middleArm, digger.rightArm };
		for (int i = 0; i < arms.Length; i++)
		{
			DeathTriggerClaw claw = Obj("Claw", arms[i].transform, typeof(DeathTriggerClaw)).GetComponent<DeathTriggerClaw>();
			// Claw positions -1, 0 and 1 go to the left, middle and right arm in that order, and
			// each claw points back at the digger object.
			claw.clawPosition = positions[i];
			claw.spiderDigger = g;
		}
		AtMostEvery(g, 5000);
		return g;
	}

	/// <summary>A scenario: a set of cones placed together in the centre of the road.</summary>
	static GameObject Scenario()
	{
		GameObject g = Collidable("Roadworks", 0.1f, typeof(ScenarioObject));
		ScenarioObject scenario = g.GetComponent<ScenarioObject>();
		scenario.scenarioType = ObjectType.Scene;
		GameObject cone = Model("Cone", typeof(ObstacleObject), typeof(BoxCollider), typeof(ConeCollision));
		// The same cone prefab is used three times. Its positions pair with it by index: x at
		// -1.5, 0 and 1.5, with z at 0, 2 and 4, a diagonal across the centre.
		scenario.prefabObjects = new[] { cone, cone, cone };
		scenario.prefabPositions = new[] { new Vector3(-1.5f, 0, 0), new Vector3(0, 0, 2), new Vector3(1.5f, 0, 4) };
		return g;
	}
}
