// The scenes in the build, made in code as the editor's scene files would be: each object with the
// components and inspector values the game's scripts look up. Shared parts live here.
using UnityEngine;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>Layers: the player and its weapons, its shield, the enemies, their shields, obstacles.</summary>
		internal const int PlayerLayer = 11, PlayerShieldLayer = 12, EnemyLayer = 13, EnemyShieldLayer = 14, ObstacleLayer = 15;

		public static void Register()
		{
			// The project's layer matrix: a side's weapons pass through its own ships and shields.
			Physics.IgnoreLayerCollision(PlayerLayer, PlayerLayer);
			Physics.IgnoreLayerCollision(PlayerLayer, PlayerShieldLayer);
			Physics.IgnoreLayerCollision(EnemyLayer, EnemyLayer);
			Physics.IgnoreLayerCollision(EnemyLayer, EnemyShieldLayer);
			Engine.RegisterScene("EntranceHall", EntranceHall);
			Engine.RegisterScene("HomeBase", HomeBase);
			Engine.RegisterScene("BattleField", BattleField);
		}

		/// <summary>A named object, placed under the parent if one is given.</summary>
		static GameObject Thing(string theName, Vector3 thePosition, GameObject theParent = null)
		{
			var anObject = new GameObject(theName);
			if (theParent != null) anObject.transform.parent = theParent.transform;
			anObject.transform.localPosition = thePosition;
			return anObject;
		}

		/// <summary>A prefab part, placed under theParent.</summary>
		internal static GameObject Part(string theName, GameObject theParent, Vector3 thePosition = default(Vector3))
		{
			return Thing(theName, thePosition, theParent);
		}

		/// <summary>A craft's physics: a rigidbody kept on the plane, moved by a ThrustMotor whose body is the
		/// kinematic "Body" child that shows the hull.</summary>
		internal static ThrustMotor Motor(GameObject theCraft, float theMass, float theDrag)
		{
			Rigidbody aBody = theCraft.AddComponent<Rigidbody>();
			aBody.mass = theMass;
			aBody.drag = theDrag;
			aBody.constraints = RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY;
			ThrustMotor aMotor = theCraft.AddComponent<ThrustMotor>();
			aMotor.itsBody = Part("Body", theCraft);
			aMotor.itsBody.layer = theCraft.layer;
			aMotor.itsBody.AddComponent<Rigidbody>().isKinematic = true;
			aMotor.itsBody.AddComponent<MeshRenderer>();
			aMotor.itsExternalForceRate = 1;
			return aMotor;
		}

		/// <summary>A craft's hull: a ball of theRadius on a rigidbody of its own held to the craft's, as a collision
		/// names the rigidbody's object and the game looks for the hull's DamageDetector there (ArmourorbDamage).</summary>
		internal static GameObject Hull(GameObject theCraft, float theRadius)
		{
			GameObject aHull = Part("Hull", theCraft);
			aHull.layer = theCraft.layer;
			aHull.AddComponent<SphereCollider>().radius = theRadius;
			aHull.AddComponent<Rigidbody>().mass = theCraft.rigidbody.mass;
			aHull.AddComponent<FixedJoint>().connectedBody = theCraft.rigidbody;
			return aHull;
		}

		/// <summary>A child with a legacy particle emitter; a colliding one reports the colliders its particles meet.</summary>
		internal static ParticleEmitter Emitter(GameObject theParent, string theName, float theEnergy = 1, bool isColliding = false, bool isWorldSpace = true)
		{
			GameObject anEmitter = Thing(theName, Vector3.zero, theParent);
			ParticleEmitter aParticles = anEmitter.AddComponent<ParticleEmitter>();
			aParticles.minEnergy = aParticles.maxEnergy = theEnergy;
			aParticles.useWorldSpace = isWorldSpace;
			if (isColliding) anEmitter.AddComponent<WorldParticleCollider>();
			return aParticles;
		}

		/// <summary>An effect prefab (explosion, impact, portal): it sounds once and removes itself.</summary>
		internal static GameObject Effect(string theName)
		{
			GameObject anEffect = Engine.Prefab(theName);
			AudioSource anAudio = anEffect.AddComponent<AudioSource>();
			anAudio.clip = Art.Clip(theName);
			anAudio.playOnAwake = true;
			anEffect.AddComponent<EffectCleaner>();
			return anEffect;
		}

		/// <summary>The camera with the listener, and the date every scene keeps.</summary>
		static void Camera()
		{
			GameObject aCamera = Thing("Main Camera", new Vector3(0, 0, -10));
			aCamera.AddComponent<Camera>();
			aCamera.AddComponent<AudioListener>();
			aCamera.AddComponent<CalenderManager>();
		}

		/// <summary>The full-screen plane that fades each scene in and out.</summary>
		static GameObject Fader()
		{
			GameObject aFader = Thing("FaderPlane", new Vector3(0, 0, -9));
			aFader.AddComponent<MeshRenderer>();
			aFader.AddComponent<FaderPlaneController>();
			return aFader;
		}
	}
}
