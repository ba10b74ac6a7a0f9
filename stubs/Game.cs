// A stand-in for the game, which can't be had here: what the mod and the game's part at start use, and a little game data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using RimWorld;
using Verse;
using Verse.AI;

namespace UnityEngine { public class Placeholder { } }

namespace Verse
{
	public enum Gender { None, Male, Female }
	public class StaticConstructorOnStartup : Attribute { }
	public class Def { public string defName, label; }
	public class GeneDef : Def { }
	public class HediffDef : Def { }
	public class LifeStageDef : Def { }
	public class BodyPartDef : Def { }
	public class HeadTypeDef : Def { public Gender gender; public bool randomChosen = true; }
	public class ThingDef : Def { public RaceProperties race; }
	public class RaceProperties { public bool Humanlike; public BodyDef body; }
	public class BodyDef { public List<BodyPartRecord> AllParts; }
	public class BodyPartRecord { public BodyPartDef def; }

	public static class DefDatabase<T> where T : Def
	{
		static readonly List<T> defs = new();
		public static IEnumerable<T> AllDefs => defs;
		public static void Add(T def) => defs.Add(def);
		public static T GetNamed(string defName, bool errorOnFail = true)
		{
			T def = defs.FirstOrDefault(x => x.defName == defName);
			if (def == null && errorOnFail) Log.Error("No " + typeof(T).Name + " named " + defName);
			return def;
		}
	}

	public static class Log
	{
		public static void Warning(string text) => Console.Error.WriteLine(text);
		public static void Error(string text) => Console.Error.WriteLine(text);
	}

	public static class Rand { public static float Value => Random.Shared.NextSingle(); }

	// The game's part at start: its data and the mod's Defs/*.xml (element: def class, children: fields) go into DefDatabase,
	// then each [StaticConstructorOnStartup] class of the mod is run.
	public static class ModStart
	{
		public static void Load(Assembly mod)
		{
			List<Def> defs = new()
			{
				new ThingDef { defName = "Human", race = new() { Humanlike = true, body = new() { AllParts = new() { new() { def = new() { defName = "Jaw" } } } } } },
				new HeadTypeDef { defName = "MaleHead", gender = Gender.Male },
				new HeadTypeDef { defName = "FemaleHead", gender = Gender.Female },
				new MentalBreakDef { defName = "Rage", mentalState = new() { category = MentalStateCategory.Aggro } },
				new MentalBreakDef { defName = "Wander", mentalState = new() { category = MentalStateCategory.Misc } },
			};
			foreach (XElement element in Directory.GetFiles(Path.Combine(Path.GetDirectoryName(mod.Location), "Defs"), "*.xml").SelectMany(x => XDocument.Load(x).Root.Elements()))
			{
				Type type = typeof(Def).Assembly.GetTypes().First(x => x.Name == element.Name.LocalName);
				Def def = (Def)Activator.CreateInstance(type);
				// Each value is set as its raw string, so a Defs file can fill only string fields
				// here; the game's loader parses other field types too.
				foreach (XElement field in element.Elements()) type.GetField(field.Name.LocalName).SetValue(def, field.Value);
				defs.Add(def);
			}
			foreach (Def def in defs) typeof(DefDatabase<>).MakeGenericType(def.GetType()).GetMethod("Add").Invoke(null, new object[] { def });
			foreach (Type type in mod.GetTypes().Where(x => x.IsDefined(typeof(StaticConstructorOnStartup)))) System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(type.TypeHandle);
		}
	}

	public class Pawn
	{
		public ThingDef def;
		public Gender gender;
		public Pawn_AgeTracker ageTracker;
		public Pawn_GeneTracker genes;
		public Pawn_StoryTracker story;
		public Pawn_StyleTracker style;
		public Pawn_HealthTracker health = new();
		public Pawn_DrawTracker Drawer = new();
		public RaceProperties RaceProps => def.race;

		public Pawn()
		{
			ageTracker = new(this);
			genes = new() { pawn = this };
			story = new() { pawn = this };
			style = new() { pawn = this };
		}
	}

	public class Pawn_AgeTracker
	{
		static readonly LifeStageDef child = new() { defName = "Child" }, adult = new() { defName = "Adult" };
		private Pawn pawn;
		public Pawn_AgeTracker(Pawn pawn) => this.pawn = pawn;
		public int AgeBiologicalYears;
		/// <summary>
		/// The stage is fixed here by age 18 and these two defs, unlike the game, which takes it
		/// from the race's life stage ages.
		/// </summary>
		public LifeStageDef CurLifeStage => AgeBiologicalYears < 18 ? child : adult;
	}

	public class Pawn_GeneTracker
	{
		public Pawn pawn;
		readonly List<GeneDef> genes = new();
		public bool HasGene(GeneDef gene) => genes.Contains(gene);
		public void AddGene(GeneDef gene) { genes.Add(gene); Notify_GenesChanged(gene); }
		public void RemoveGene(GeneDef gene) { genes.Remove(gene); Notify_GenesChanged(gene); }
		public void Notify_GenesChanged(GeneDef addedOrRemovedGene) { }
	}

	public class Pawn_StoryTracker
	{
		public Pawn pawn;
		public BodyTypeDef bodyType;
		public HeadTypeDef headType;
		public TraitSet traits = new();
		public bool TryGetRandomHeadFromSet(IEnumerable<HeadTypeDef> heads)
		{
			List<HeadTypeDef> fitting = heads.Where(x => x.gender == Gender.None || x.gender == pawn.gender).ToList();
			if (fitting.Count > 0) headType = fitting[(int)(Rand.Value * fitting.Count)];
			return fitting.Count > 0;
		}
	}

	public class Pawn_StyleTracker
	{
		public Pawn pawn;
		public BeardDef beardDef;
		public bool CanWantBeard => pawn.gender == Gender.Male;
	}

	public class Pawn_DrawTracker { public PawnRenderer renderer = new(); }
	public class PawnRenderer { public bool graphicsDirty; public void SetAllGraphicsDirty() => graphicsDirty = true; }

	public class Hediff { public HediffDef def; public BodyPartRecord part; }
	public class HediffSet { public List<Hediff> hediffs = new(); }

	public class Pawn_HealthTracker
	{
		public HediffSet hediffSet = new();
		public void AddHediff(HediffDef def, BodyPartRecord part) => hediffSet.hediffs.Add(new Hediff { def = def, part = part });
		public void RemoveHediff(Hediff hediff) => hediffSet.hediffs.Remove(hediff);
	}
}

namespace Verse.AI
{
	public enum MentalStateCategory { Misc, Aggro }
	public class MentalStateDef : Def { public MentalStateCategory category; }
	public class MentalBreakDef : Def { public MentalStateDef mentalState; public float baseCommonality = 1f; }

	public class MentalBreakWorker
	{
		public MentalBreakDef def;
		/// <summary>
		/// Only baseCommonality comes back here, with no weighing by the pawn as the game's worker
		/// does.
		/// </summary>
		public float CommonalityFor(Pawn pawn) => def.baseCommonality;
	}
}

namespace RimWorld
{
	public class BodyTypeDef : Def { }
	public class BeardDef : Def { }
	public class TraitDef : Def { }
	public static class BodyTypeDefOf { public static BodyTypeDef Male = new() { defName = "Male" }, Female = new() { defName = "Female" }; }
	public static class BeardDefOf { public static BeardDef NoBeard = new() { defName = "NoBeard" }; }
	public static class TraitDefOf { public static TraitDef Gay = new() { defName = "Gay" }, Bisexual = new() { defName = "Bisexual" }, Asexual = new() { defName = "Asexual" }; }

	/// <summary>
	/// Degree and forced are dropped in this stub, unlike the game's Trait, which keeps the degree.
	/// </summary>
	public class Trait { public TraitDef def; public Trait(TraitDef def, int degree, bool forced) => this.def = def; }
	public class TraitSet
	{
		public List<Trait> allTraits = new();
		public bool HasTrait(TraitDef def) => allTraits.Any(x => x.def == def);
		public void GainTrait(Trait trait) => allTraits.Add(trait);
	}

	public static class PawnGenerator
	{
		public static Pawn GeneratePawn(Gender gender, int age, IEnumerable<GeneDef> genes)
		{
			Pawn pawn = new() { def = DefDatabase<ThingDef>.GetNamed("Human"), gender = gender };
			pawn.ageTracker.AgeBiologicalYears = age;
			pawn.story.bodyType = gender == Gender.Male ? BodyTypeDefOf.Male : BodyTypeDefOf.Female;
			pawn.story.TryGetRandomHeadFromSet(DefDatabase<HeadTypeDef>.AllDefs);
			pawn.style.beardDef = pawn.style.CanWantBeard ? new BeardDef { defName = "Beard" } : BeardDefOf.NoBeard;
			foreach (GeneDef gene in genes) pawn.genes.AddGene(gene);
			TryGenerateSexualityTraitFor(pawn);
			return pawn;
		}

		// The game's own roll does nothing here.
		public static void TryGenerateSexualityTraitFor(Pawn pawn) { }
	}
}
