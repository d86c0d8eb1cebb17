// The armament prefabs and the store that holds them at the index of their id, built from their parts
// as the game's prefabs are: each root carries its Arm*Action with its inspector values, and the
// children and components its code looks up; then the shells and orbs some of them launch.
// Powers are set for level 1, the level an enemy fires at; a player's level scales them (0 halves).
using UnityEngine;

namespace Play
{
	public static partial class Scenes
	{
		/// <summary>The ArmamentStore prefab: ArmamentStoreManager with every armament at its id.</summary>
		internal static GameObject ArmamentStore()
		{
			GameObject aStore = Engine.Prefab("ArmamentStore");
			ArmamentStoreManager aManager = aStore.AddComponent<ArmamentStoreManager>();
			foreach (ArmamentAction[] aKind in new[] { BeamArmaments(), SprayArmaments(), LauncherArmaments(), FieldArmaments() })
				foreach (ArmamentAction anAction in aKind) aManager.itsArmaments[anAction.GetArmamentId()] = anAction.gameObject;
			return aStore;
		}

		/// <summary>An armament's root: its action, with a line renderer, looping audio, or a plain source.</summary>
		static T Armament<T>(string theName, bool isBeam = false, bool isLoop = false) where T : ArmamentAction
		{
			GameObject anArmament = Engine.Prefab(theName);
			if (isBeam) anArmament.AddComponent<LineRenderer>().enabled = false;
			AudioSource anAudio = anArmament.AddComponent<AudioSource>();
			anAudio.clip = Art.Clip(theName);
			if (isLoop) anArmament.AddComponent<LoopAudio>();
			return anArmament.AddComponent<T>();
		}

		/// <summary>How an emitter sprays when its emit flag is on (theRate a second) or Emit() is called
		/// (theRate at once): at theSpeed along its up, give or take theSpread.</summary>
		static ParticleEmitter Spray(ParticleEmitter theEmitter, float theRate, float theSpeed, float theSpread)
		{
			theEmitter.minEmission = theEmitter.maxEmission = theRate;
			theEmitter.localVelocity = new Vector3(0, theSpeed, 0);
			theEmitter.rndVelocity = new Vector3(theSpread, theSpread, 0);
			return theEmitter;
		}

		/// <summary>A damaging emitter: theDamage beside colliding particles that live theEnergy seconds, held
		/// still while it fires when isMotor, on theLayer (0 takes the owner's).</summary>
		static T Shot<T>(GameObject theParent, string theName, float theEnergy, bool isWorldSpace = true, bool isMotor = false, int theLayer = 0) where T : Component
		{
			ParticleEmitter anEmitter = Emitter(theParent, theName, theEnergy, true, isWorldSpace);
			anEmitter.gameObject.layer = theLayer;
			if (isMotor) anEmitter.gameObject.AddComponent<ParticleEmitterMotor>().itsHoldTime = theEnergy;
			return anEmitter.gameObject.AddComponent<T>();
		}

		/// <summary>The two sides of a damaging emitter: theName + "E" on the enemies' layer, theName + "P" on the
		/// player's, so neither side's particles meet its own ships.</summary>
		static T[] Sides<T>(GameObject theParent, string theName, float theEnergy, bool isWorldSpace = false, bool isMotor = true) where T : Component
		{
			return new[] {
				Shot<T>(theParent, theName + "E", theEnergy, isWorldSpace, isMotor, EnemyLayer),
				Shot<T>(theParent, theName + "P", theEnergy, isWorldSpace, isMotor, PlayerLayer)
			};
		}

		static RadiusDamage Radius(RadiusDamage theDamage, float thePower, bool isPiercing = false)
		{
			theDamage.itsPower = thePower;
			theDamage.isPiercing = isPiercing;
			return theDamage;
		}

		static CompositeDamage Composite(CompositeDamage theDamage, float theRadiusPower, float theBlastPower)
		{
			theDamage.itsRadiusPower = theRadiusPower;
			theDamage.itsBlastPower = theBlastPower;
			return theDamage;
		}

		/// <summary>An emitter that puts out its whole emission at once; copies made of it go when their
		/// particles are gone.</summary>
		static ParticleEmitter Burst(ParticleEmitter theEmitter)
		{
			theEmitter.oneShot = true;
			theEmitter.gameObject.AddComponent<ParticleAnimator>().autodestruct = true;
			return theEmitter;
		}

		/// <summary>A quiet emitter that only shows (sparks, glows, charge).</summary>
		static ParticleEmitter Glow(GameObject theParent, string theName = "EffectEmitter")
		{
			return Spray(Emitter(theParent, theName, 0.5f), 20, 0, 2);
		}

		/// <summary>A plane shown while a power is on.</summary>
		static GameObject EffectPlane(GameObject theParent, bool isAnimated = false)
		{
			GameObject aPlane = Part("EffectPlane", theParent);
			if (isAnimated) {
				Sprite(aPlane).AddComponent<AudioSource>().clip = Art.Clip("EffectPlane");
				aPlane.AddComponent<EffectAnimator>().itsStepTime = 0.05f;
			}
			else aPlane.AddComponent<MeshRenderer>();
			aPlane.renderer.enabled = false;
			return aPlane;
		}

		/// <summary>Beams: a ray cast from the nose each frame while Fire is held (or toggled); what it meets takes
		/// its power scaled by the frame time (Powerbeam 10: 20 a second against no armour).</summary>
		static ArmamentAction[] BeamArmaments()
		{
			ArmPowerbeamAction aPowerbeam = Armament<ArmPowerbeamAction>("Powerbeam", true, true);
			aPowerbeam.itsBeamRange = 30;
			aPowerbeam.itsBeamPower = 10;
			Emitter(aPowerbeam.gameObject, "HitEmitter", 0.3f);

			ArmLongbeamAction aLongbeam = Armament<ArmLongbeamAction>("Longbeam", true, true);
			aLongbeam.itsBeamRange = 60;
			aLongbeam.itsBeamPower = 8;
			Part("BlipLine", aLongbeam.gameObject).AddComponent<LineRenderer>().enabled = false;
			Emitter(aLongbeam.gameObject, "HitEmitter", 0.3f);

			ArmChargedbeamAction aChargedbeam = Armament<ArmChargedbeamAction>("Chargedbeam", true);
			aChargedbeam.itsBeamRange = 40;
			aChargedbeam.itsBeamPower = 8;
			Emitter(aChargedbeam.gameObject, "HitEmitter", 0.3f);
			Glow(aChargedbeam.gameObject, "ChargeEmitter");

			ArmPiercingbeamAction aPiercingbeam = Armament<ArmPiercingbeamAction>("Piercingbeam", true);
			aPiercingbeam.itsBeamRange = 40;
			aPiercingbeam.itsBeamPower = 10;

			ArmScatterbeamAction aScatterbeam = Armament<ArmScatterbeamAction>("Scatterbeam", false, true);
			aScatterbeam.itsBeamRange = 30;
			aScatterbeam.itsBeamPower = 3;
			aScatterbeam.itsBeamAngle = 30;
			Part("FireGuide", aScatterbeam.gameObject).AddComponent<LineRenderer>().enabled = false;
			Emitter(aScatterbeam.gameObject, "HitEmitter", 0.3f);

			ArmCatchbeamAction aCatchbeam = Armament<ArmCatchbeamAction>("Catchbeam", true, true);
			aCatchbeam.itsBeamRange = 30;
			aCatchbeam.itsBeamPower = 6;
			aCatchbeam.itsBeamFriction = 3;
			Emitter(aCatchbeam.gameObject, "HitEmitter", 0.3f);

			ArmSnakybeamAction aSnakybeam = Armament<ArmSnakybeamAction>("Snakybeam", true);
			aSnakybeam.itsBeamStepLength = 2;
			aSnakybeam.itsBeamStepCount = 15;
			aSnakybeam.itsBeamPower = 2;
			Emitter(aSnakybeam.gameObject, "HitEmitter", 0.3f);

			ArmHorriblebeamAction aHorriblebeam = Armament<ArmHorriblebeamAction>("Horriblebeam");
			aHorriblebeam.audio.loop = true;
			aHorriblebeam.itsBeamRange = 35;
			aHorriblebeam.itsBeamPower = 7;
			Ray(aHorriblebeam.gameObject);

			ArmWhiskerbeamAction aWhiskerbeam = Armament<ArmWhiskerbeamAction>("Whiskerbeam");
			aWhiskerbeam.audio.loop = true;
			aWhiskerbeam.itsBeamPower = 3;
			Ray(aWhiskerbeam.gameObject);

			ArmThunderboltAction aThunderbolt = Armament<ArmThunderboltAction>("Thunderbolt");
			aThunderbolt.itsBeamRange = 25;
			aThunderbolt.itsBeamPower = 8;
			aThunderbolt.itsPushPower = 400;
			Part("BeamRenderer", aThunderbolt.gameObject).AddComponent<LineRenderer>().enabled = false;

			ArmTractorbeamAction aTractorbeam = Armament<ArmTractorbeamAction>("Tractorbeam", true, true);
			aTractorbeam.itsBeamRange = 30;
			aTractorbeam.itsBeamPower = 1000;
			aTractorbeam.itsSpeedLimit = 10;
			aTractorbeam.itsBreakingRate = 25;

			ArmMeasurebeamAction aMeasurebeam = Armament<ArmMeasurebeamAction>("Measurebeam", true);
			aMeasurebeam.itsBeamRange = 60;

			return new ArmamentAction[] { aPowerbeam, aLongbeam, aChargedbeam, aPiercingbeam, aScatterbeam, aCatchbeam, aSnakybeam, aHorriblebeam, aWhiskerbeam, aThunderbolt, aTractorbeam, aMeasurebeam };
		}

		/// <summary>The line a multi-ray beam clones, with its spark at the end.</summary>
		static void Ray(GameObject theArmament)
		{
			GameObject aRay = Part("BeamRenderer", theArmament);
			aRay.AddComponent<LineRenderer>().enabled = false;
			Emitter(aRay, "HitEmitter", 0.3f);
		}

		/// <summary>Particle weapons: each particle that meets a hull deals its power once.</summary>
		static ArmamentAction[] SprayArmaments()
		{
			ArmFireballAction aFireball = Armament<ArmFireballAction>("Fireball");
			FireballDamage aFireballDamage = Shot<FireballDamage>(aFireball.gameObject, "FireEmitter", 0.9f, true, true);
			aFireballDamage.itsPower = 3;
			Spray(aFireballDamage.particleEmitter, 50, 40, 0.5f);
			Burst(Glow(aFireballDamage.gameObject, "HitEmitter"));

			ArmFireburstAction aFireburst = Armament<ArmFireburstAction>("Fireburst");
			FireburstDamage aFireburstDamage = Shot<FireburstDamage>(aFireburst.gameObject, "FireEmitter", 1, true, true);
			aFireburstDamage.itsPower = 4;
			Spray(aFireburstDamage.particleEmitter, 20, 50, 0.5f);
			Splash(aFireburstDamage.gameObject, 1);

			ArmGrainybeamAction aGrainybeam = Armament<ArmGrainybeamAction>("Grainybeam");
			GrainybeamDamage aGrainybeamDamage = Shot<GrainybeamDamage>(aGrainybeam.gameObject, "FireEmitter", 0.71f, false, true);
			aGrainybeamDamage.itsPower = 2.5f;
			Burst(Glow(aGrainybeamDamage.gameObject, "HitEmitter"));

			ArmFirepelletAction aFirepellet = Armament<ArmFirepelletAction>("Firepellet");
			foreach (CompositeDamage aDamage in Sides<CompositeDamage>(aFirepellet.gameObject, "FireEmitter", 1, true, false)) Composite(aDamage, 0.5f, 0.2f);
			Choir(aFirepellet.gameObject);

			ArmFirewingAction aFirewing = Armament<ArmFirewingAction>("Firewing");
			foreach (CompositeDamage aDamage in Sides<CompositeDamage>(aFirewing.gameObject, "FireEmitter", 0.4f, false, false)) Composite(aDamage, 0.5f, 0.2f);
			Choir(aFirewing.gameObject);

			ArmFiresneezeAction aFiresneeze = Armament<ArmFiresneezeAction>("Firesneeze");
			foreach (CompositeDamage aDamage in Sides<CompositeDamage>(aFiresneeze.gameObject, "FireEmitter", 0.3f)) Composite(aDamage, 3, 2);
			Glow(aFiresneeze.gameObject);

			ArmFirearchAction aFirearch = Armament<ArmFirearchAction>("Firearch");
			foreach (RadiusDamage aDamage in Sides<RadiusDamage>(aFirearch.gameObject, "FireEmitter", 0.68f)) Radius(aDamage, 1.2f);
			Glow(aFirearch.gameObject);

			ArmSilverpulseAction aSilverpulse = Armament<ArmSilverpulseAction>("Silverpulse");
			foreach (RadiusDamage aDamage in Sides<RadiusDamage>(aSilverpulse.gameObject, "FireEmitter", 0.3f)) Radius(aDamage, 0.4f);

			ArmAshblasterAction anAshblaster = Armament<ArmAshblasterAction>("Ashblaster");
			foreach (CompositeDamage aDamage in Sides<CompositeDamage>(anAshblaster.gameObject, "FireEmitter", 1, true)) Spray(Composite(aDamage, 2.5f, 3).particleEmitter, 400, 40, 16);

			ArmWhirlwaveAction aWhirlwave = Armament<ArmWhirlwaveAction>("Whirlwave");
			foreach (WhirlwaveDamage aDamage in Sides<WhirlwaveDamage>(Part("Turret", aWhirlwave.gameObject), "FireEmitter", 1, true)) {
				aDamage.itsRadiusPower = 3;
				aDamage.itsTorquePower = 20;
				Spray(aDamage.particleEmitter, 60, 50, 2);
			}

			ArmPumpkinbelchAction aPumpkinbelch = Armament<ArmPumpkinbelchAction>("Pumpkinbelch");
			BlastDamage aBelch = Shot<BlastDamage>(aPumpkinbelch.gameObject, "FireEmitter", 0.8f, true, true);
			aBelch.itsPower = 3;
			Spray(aBelch.particleEmitter, 8, 30, 8).oneShot = true;
			Glow(aPumpkinbelch.gameObject);

			ArmKickerAction aKicker = Armament<ArmKickerAction>("Kicker");
			KickerDamage aKick = Shot<KickerDamage>(aKicker.gameObject, "FireEmitter", 1, true, true);
			aKick.itsPower = 500;
			Spray(aKick.particleEmitter, 40, 48, 1);

			ArmNeedlefanAction aNeedlefan = Armament<ArmNeedlefanAction>("Needlefan");
			Radius(Shot<RadiusDamage>(aNeedlefan.gameObject, "FireEmitter", 0.27f, false, true), 4);

			ArmDustballAction aDustball = Armament<ArmDustballAction>("Dustball");
			Spray(Radius(Shot<RadiusDamage>(aDustball.gameObject, "FireEmitter", 1.2f), 2).particleEmitter, 30, 18, 6);

			ArmFlowerstormAction aFlowerstorm = Armament<ArmFlowerstormAction>("Flowerstorm");
			Radius(Shot<RadiusDamage>(aFlowerstorm.gameObject, "FireEmitter", 4), 2);

			ArmVenommistAction aVenommist = Armament<ArmVenommistAction>("Venommist");
			Radius(Shot<RadiusDamage>(aVenommist.gameObject, "FireEmitter", 3), 2, true);

			ArmItchycomaAction anItchycoma = Armament<ArmItchycomaAction>("Itchycoma");
			Spray(Radius(Shot<RadiusDamage>(anItchycoma.gameObject, "FireEmitter", 1.5f), 2).particleEmitter, 30, -4, 3);

			ArmHotflailAction aHotflail = Armament<ArmHotflailAction>("Hotflail");
			GameObject aTurret = Part("Turret", Part("Pivot", aHotflail.gameObject));
			GameObject aHead = Part("FireHead", aTurret);
			aHead.AddComponent<AudioSource>().clip = Art.Clip("Hotflail");
			Glow(aHead);
			Spray(Radius(Shot<RadiusDamage>(aHead, "FireEmitter", 0.4f), 1).particleEmitter, 40, 0, 3);
			Spray(Radius(Shot<RadiusDamage>(aTurret, "ExpEmitter", 0.5f), 3).particleEmitter, 40, 0, 15);

			ArmChaosfestAction aChaosfest = Armament<ArmChaosfestAction>("Chaosfest");
			GameObject aChaos = Part("Turret", aChaosfest.gameObject);
			foreach (string aName in new[] { "FireEmitter1", "FireEmitter2" }) Radius(Shot<RadiusDamage>(aChaos, aName, 2), 1);

			ArmHeatcannonAction aHeatcannon = Armament<ArmHeatcannonAction>("Heatcannon");
			HeatcannonDamage aHeat = Shot<HeatcannonDamage>(aHeatcannon.gameObject, "FireEmitterA", 1.125f, false, true);
			aHeat.itsRadiusPower = 4;
			aHeat.itsBlastPower = 2;
			Splash(aHeat.gameObject, 2);
			foreach (string aName in new[] { "FireEmitterB", "FireEmitterC", "FireEmitterD" }) {
				ParticleEmitter aFlame = Spray(Emitter(aHeatcannon.gameObject, aName, 0.5f, false, false), 40, 20, 4);
				aFlame.gameObject.AddComponent<ParticleEmitterMotor>().itsHoldTime = 0.5f;
			}
			Glow(aHeatcannon.gameObject);

			ArmBalsamshotAction aBalsamshot = Armament<ArmBalsamshotAction>("Balsamshot");
			BalsamshotDamage aBalsam = Shot<BalsamshotDamage>(aBalsamshot.gameObject, "FireEmitter", 1);
			aBalsam.itsPower = 3;
			aBalsam.gameObject.AddComponent<MeshFilter>();
			Spray(aBalsam.particleEmitter, 20, 0, 10);

			return new ArmamentAction[] { aFireball, aFireburst, aGrainybeam, aFirepellet, aFirewing, aFiresneeze, aFirearch, aSilverpulse, anAshblaster, aWhirlwave, aPumpkinbelch, aKicker, aNeedlefan, aDustball, aFlowerstorm, aVenommist, anItchycoma, aHotflail, aChaosfest, aHeatcannon, aBalsamshot };
		}

		/// <summary>The splash a hit leaves: a HitEmitter whose own particles deal thePower.</summary>
		static void Splash(GameObject theEmitter, float thePower)
		{
			RadiusDamage aSplash = Radius(Shot<RadiusDamage>(theEmitter, "HitEmitter", 0.3f), thePower);
			aSplash.gameObject.AddComponent<AudioSource>().clip = Art.Clip("Splash");
			Burst(Spray(aSplash.particleEmitter, 20, 0, 4));
		}

		/// <summary>The FireAudio of a stream: a ConcurrentAudio over two sources taking turns.</summary>
		static void Choir(GameObject theArmament)
		{
			GameObject aChoir = Part("FireAudio", theArmament);
			aChoir.AddComponent<ConcurrentAudio>();
			foreach (string aName in new[] { "FireAudio1", "FireAudio2" }) Part(aName, aChoir).AddComponent<AudioSource>().clip = Art.Clip(theArmament.name);
		}

		/// <summary>Launchers: each shot is a shell or an orb of its own (below), started at the owner's level.</summary>
		static ArmamentAction[] LauncherArmaments()
		{
			ArmSpherebusterAction aSpherebuster = Armament<ArmSpherebusterAction>("Spherebuster");
			aSpherebuster.itsSpherebuster = SpherebusterShell();
			ArmStickyfireAction aStickyfire = Armament<ArmStickyfireAction>("Stickyfire");
			aStickyfire.itsStickyfire = StickyfireShell();
			ArmClingflareAction aClingflare = Armament<ArmClingflareAction>("Clingflare");
			aClingflare.itsClingflare = ClingflareShell();
			ArmPopseedAction aPopseed = Armament<ArmPopseedAction>("Popseed");
			PopseedController aSeed = Mine<PopseedController>("PopseedShell", 0.6f, 1);
			aSeed.itsWarhead = ShellWarhead("PopseedWarhead", 2, 0.6f);
			aPopseed.itsPopseed = aSeed.gameObject;
			ArmBlackbombAction aBlackbomb = Armament<ArmBlackbombAction>("Blackbomb");
			BlackbombController aBomb = Mine<BlackbombController>("BlackbombShell", 0.8f, 3);
			aBomb.itsWarhead = ShellWarhead("BlackbombWarhead", 2, 0.8f);
			aBlackbomb.itsBlackbomb = aBomb.gameObject;
			ArmMaelstromAction aMaelstrom = Armament<ArmMaelstromAction>("Maelstrom");
			MaelstromController aWhirl = Mine<MaelstromController>("MaelstromShell", 1.2f, 2);
			aWhirl.itsWarhead = ShellWarhead("MaelstromWarhead", 4, 0);
			aWhirl.itsWarhead.AddComponent<WarheadAction>();
			aMaelstrom.itsMaelstrom = aWhirl.gameObject;
			ArmArmourorbAction anArmourorb = Armament<ArmArmourorbAction>("Armourorb");
			GameObject aThorn = Effect("ArmourorbThorn");
			aThorn.AddComponent<ArmourorbDamage>().itsPower = 5;
			anArmourorb.itsBody = Orb<ArmourorbController>("ArmourorbBody", aThorn);
			ArmShieldorbAction aShieldorb = Armament<ArmShieldorbAction>("Shieldorb");
			aShieldorb.itsBody = Orb<ShieldorbController>("ShieldorbBody");
			return new ArmamentAction[] { aSpherebuster, aStickyfire, aClingflare, aPopseed, aBlackbomb, aMaelstrom, anArmourorb, aShieldorb };
		}

		/// <summary>Fields and toggles: a press turns a power about the owner on, the next press off.</summary>
		static ArmamentAction[] FieldArmaments()
		{
			ArmDeflectorAction aDeflector = Armament<ArmDeflectorAction>("Deflector");
			aDeflector.itsPower = 600;
			Glow(aDeflector.gameObject);
			ArmAttractorAction anAttractor = Armament<ArmAttractorAction>("Attractor");
			anAttractor.itsPower = 500;
			Glow(anAttractor.gameObject);
			ArmMeteordriverAction aMeteordriver = Armament<ArmMeteordriverAction>("Meteordriver");
			aMeteordriver.itsPower = 500;
			Glow(aMeteordriver.gameObject);
			ArmJugglerAction aJuggler = Armament<ArmJugglerAction>("Juggler");
			aJuggler.itsPower = 100;
			Glow(aJuggler.gameObject);
			ArmShakerAction aShaker = Armament<ArmShakerAction>("Shaker");
			aShaker.audio.loop = true;
			aShaker.itsPower = 5000;
			aShaker.itsBias = 1000;
			Glow(aShaker.gameObject);
			ArmPitfallAction aPitfall = Armament<ArmPitfallAction>("Pitfall");
			aPitfall.itsAttractPower = 500;
			aPitfall.itsRadiusPower = 2;
			Glow(aPitfall.gameObject);
			ArmDarkfieldAction aDarkfield = Armament<ArmDarkfieldAction>("Darkfield");
			aDarkfield.itsPower = 4;
			Glow(aDarkfield.gameObject);
			ArmWreckagenetAction aWreckagenet = Armament<ArmWreckagenetAction>("Wreckagenet");
			aWreckagenet.itsNetRange = 30;
			Glow(aWreckagenet.gameObject);
			ArmFenderAction aFender = Armament<ArmFenderAction>("Fender");
			aFender.itsPower = 1000;
			EffectPlane(aFender.gameObject, true);
			ArmBirdlimeAction aBirdlime = Armament<ArmBirdlimeAction>("Birdlime");
			aBirdlime.itsBirdlimeFriction = 5;
			aBirdlime.itsBirdlimeFrictionA = 5;
			EffectPlane(aBirdlime.gameObject, true);
			ArmAnchorAction anAnchor = Armament<ArmAnchorAction>("Anchor");
			anAnchor.itsAnchorWeight = 10;
			EffectPlane(anAnchor.gameObject);
			ArmStabilizerAction aStabilizer = Armament<ArmStabilizerAction>("Stabilizer");
			aStabilizer.itsAnchorWeight = 5;
			EffectPlane(aStabilizer.gameObject);
			ArmFirmgroundAction aFirmground = Armament<ArmFirmgroundAction>("Firmground");
			aFirmground.itsAnchorWeight = 5;
			aFirmground.itsRecoverForce = 20;
			EffectPlane(aFirmground.gameObject);
			ArmDamageabsorbAction aDamageabsorb = Armament<ArmDamageabsorbAction>("Damageabsorb");
			aDamageabsorb.gameObject.AddComponent<DamageAbsorber>();
			return new ArmamentAction[] {
				aDeflector, anAttractor, aMeteordriver, aJuggler, aShaker, aPitfall, aDarkfield, aWreckagenet, aFender, aBirdlime,
				anAnchor, aStabilizer, aFirmground, aDamageabsorb, Armament<ArmStealthcoatAction>("Stealthcoat"),
				Armament<ArmLuckyshiftAction>("Luckyshift"), Armament<ArmQuickrepairAction>("Quickrepair")
			};
		}

		/// <summary>The Spherebuster: a flash that hurts every hull within 18 for a moment, then goes.</summary>
		static GameObject SpherebusterShell()
		{
			GameObject aShell = Engine.Prefab("SpherebusterShell");
			aShell.AddComponent<SpherebusterController>().itsPower = 20;
			Part("Spherebuster", aShell).AddComponent<MeshRenderer>();
			Burst(Glow(aShell));
			return aShell;
		}

		/// <summary>A fire that flies at its speed and burns what it sticks to (power a second).</summary>
		static GameObject StickyfireShell()
		{
			GameObject aShell = Flare("StickyfireShell");
			StickyfireController aFire = aShell.AddComponent<StickyfireController>();
			aFire.itsSpeed = 40;
			aFire.itsPower = 6;
			return aShell;
		}

		/// <summary>A flare that burns what it clings to and drags it down.</summary>
		static GameObject ClingflareShell()
		{
			GameObject aShell = Flare("ClingflareShell");
			ClingflareController aFlare = aShell.AddComponent<ClingflareController>();
			aFlare.itsSpeed = 45;
			aFlare.itsPower = 6;
			aFlare.itsDrag = 2;
			aFlare.itsAdrag = 2;
			return aShell;
		}

		static GameObject Flare(string theName)
		{
			GameObject aShell = Engine.Prefab(theName);
			aShell.AddComponent<AudioSource>().clip = Art.Clip(theName);
			aShell.AddComponent<Rigidbody>().isKinematic = true;
			Glow(aShell);
			return aShell;
		}

		/// <summary>A mine: an idle craft of theSize that drifts to a stop. Any damage sets it critical.</summary>
		static T Mine<T>(string theName, float theSize, float theDrag) where T : MonoBehaviour
		{
			GameObject aShell = Engine.Prefab(theName);
			aShell.AddComponent<EnemyNavigator>();
			Motor(aShell, 0.2f, theDrag);
			LifeManager aLife = aShell.AddComponent<LifeManager>();
			aLife.itsMaxLife = 5;
			aLife.itsCriticalRate = 0.99f;
			aLife.itsExplosion = Effect(theName + "Explosion");
			aLife.isImpactMessage = true;
			Armour(Hull(aShell, theSize).AddComponent<DamageDetector>(), 1, 0, 0).isMainBody = true;
			return aShell.AddComponent<T>();
		}

		/// <summary>A shell's warhead: two rings of particles dealing thePower each. Given theReach, they sear
		/// whatever comes within it all the time; else they burst once, when a WarheadAction fires them.</summary>
		static GameObject ShellWarhead(string theName, float thePower, float theReach)
		{
			GameObject aWarhead = Engine.Prefab(theName);
			foreach (string aName in new[] { "FireEmitter1", "FireEmitter2" }) {
				CompositeDamage aDamage = Composite(Shot<CompositeDamage>(aWarhead, aName, 0 < theReach ? 0.15f : 0.8f), thePower, thePower / 2);
				Spray(aDamage.particleEmitter, 40, 0, 0 < theReach ? theReach / 0.15f : 25).emit = 0 < theReach;
			}
			return aWarhead;
		}

		/// <summary>An orb on a hinge about its owner: its ShieldOrb (and SubShield inside) takes every hit meant
		/// for the owner, its armour times the level, until its life is spent; a bump on it makes theImpact.</summary>
		static GameObject Orb<T>(string theName, GameObject theImpact = null) where T : MonoBehaviour
		{
			GameObject anOrb = Engine.Prefab(theName);
			anOrb.AddComponent<Rigidbody>().isKinematic = true;
			HingeJoint aHinge = anOrb.AddComponent<HingeJoint>();
			aHinge.axis = Vector3.forward;
			LifeManager aLife = anOrb.AddComponent<LifeManager>();
			aLife.itsMaxLife = 60;
			aLife.itsCriticalRate = 0.3f;
			aLife.itsExplosion = Effect(theName + "Explosion");
			GameObject aShield = Part("ShieldOrb", anOrb);
			aShield.AddComponent<MeshRenderer>();
			aShield.AddComponent<SphereCollider>().radius = 3;
			Armour(aShield.AddComponent<DamageDetector>(), 1, 0.5f).itsImpactEffect = theImpact;
			GameObject aSub = Part("SubShield", aShield);
			aSub.AddComponent<SphereCollider>().radius = 2;
			Armour(aSub.AddComponent<DamageDetector>(), 1, 0.5f);
			Glow(anOrb);
			anOrb.AddComponent<T>();
			return anOrb;
		}

		/// <summary>A hull's defences: each kind of hit loses theB, and what is left is divided by theA.</summary>
		internal static DamageDetector Armour(DamageDetector theDetector, float theA, float theB, float theImpactB = 5)
		{
			theDetector.itsImpactDefenceA = theDetector.itsBlastDefenceA = theDetector.itsRadiusDefenceA = theA;
			theDetector.itsBlastDefenceB = theDetector.itsRadiusDefenceB = theB;
			theDetector.itsImpactDefenceB = theImpactB;
			return theDetector;
		}
	}
}
