/*
 * Tests the mod against the stub game. The static constructor loads the game data and the mod's
 * Defs and runs its start-up classes. Each test then builds male pawns with chosen genes through
 * PawnGenerator.GeneratePawn. It checks what the patches did to them: life stage, gender and
 * looks, a hediff on the jaw, mental break commonality and sexuality traits.
 */
using System.Linq;
using HarmonyLib;
using RimWorld;
using Verse;
using Verse.AI;
using Xoa;
using static Xoa.XoaHelper;
using Xunit;

public class JobTests
{
	/// <summary>
	/// xUnit builds an instance for each test, so this runs before any test and every test sees the
	/// Defs and patches in place.
	/// </summary>
	static JobTests() => ModStart.Load(typeof(XoaHelper).Assembly);

	static Pawn Make(int age, params GeneDef[] genes) => PawnGenerator.GeneratePawn(Gender.Male, age, genes);

	static float Commonality(string mentalBreak, Pawn pawn) => new MentalBreakWorker { def = DefDatabase<MentalBreakDef>.GetNamed(mentalBreak) }.CommonalityFor(pawn);

	[Fact]
	public void StartFindsTheDefsAndAppliesEveryPatch()
	{
		Assert.DoesNotContain(null, new Def[] { geneXoaBody, geneTimeDivider, geneSlimyBody, BiteHediff, lifeStageXoaAdult, lifeStageXoaChild });
		// Five postfixes in all across every patched method, so adding or removing a patch changes
		// this count.
		Assert.Equal(5, Harmony.GetAllPatchedMethods().Sum(x => Harmony.GetPatchInfo(x).Postfixes.Count));
	}

	[Fact]
	public void TinyBodyLifeStage()
	{
		Assert.Same(lifeStageXoaChild, Make(12, geneXoaBody).ageTracker.CurLifeStage);
		Assert.Same(lifeStageXoaAdult, Make(13, geneXoaBody).ageTracker.CurLifeStage);
		Assert.Equal("Child", Make(12).ageTracker.CurLifeStage.defName);
	}

	[Fact]
	public void TinyBodyMakesFemale()
	{
		Pawn pawn = Make(30, geneXoaBody);
		Assert.Equal(Gender.Female, pawn.gender);
		Assert.Same(BodyTypeDefOf.Female, pawn.story.bodyType);
		Assert.Equal(Gender.Female, pawn.story.headType.gender);
		Assert.Same(BeardDefOf.NoBeard, pawn.style.beardDef);
		Assert.True(pawn.Drawer.renderer.graphicsDirty);
		Assert.Equal(Gender.Male, Make(30, geneSlimyBody).gender);
	}

	[Fact]
	public void SlimyBodyBite()
	{
		Pawn pawn = Make(30, geneSlimyBody);
		Hediff bite = pawn.health.hediffSet.hediffs.Single();
		Assert.Same(BiteHediff, bite.def);
		Assert.Equal("Jaw", bite.part.def.defName);
		pawn.genes.RemoveGene(geneSlimyBody);
		Assert.Empty(pawn.health.hediffSet.hediffs);
	}

	[Fact]
	public void TimeDividerAggressiveBreaks()
	{
		Pawn pawn = Make(30, geneTimeDivider);
		Assert.Equal(999999f, Commonality("Rage", pawn));
		Assert.Equal(1f, Commonality("Wander", pawn));
		pawn.genes = null;
		// With the gene tracker set to null, Rage falls back to the base commonality of 1.
		Assert.Equal(1f, Commonality("Rage", pawn));
		Assert.Equal(1f, Commonality("Rage", Make(30)));
	}

	[Fact]
	public void TimeDividerSexuality()
	{
		Pawn[] pawns = Enumerable.Range(0, 1000).Select(x => Make(30, geneTimeDivider)).ToArray();
		Assert.All(pawns, x => Assert.Contains(x.story.traits.allTraits.Single().def, new[] { TraitDefOf.Gay, TraitDefOf.Bisexual }));
		// Of the 1000 pawns, 500 to 700 must be gay; by the assertion above, the rest are
		// bisexual.
		Assert.InRange(pawns.Count(x => x.story.traits.HasTrait(TraitDefOf.Gay)), 500, 700);
		// A pawn that already has a sexuality trait, gay or asexual, must keep just that one after
		// the gene is added and the roll runs again.
		foreach (TraitDef sexuality in new[] { TraitDefOf.Gay, TraitDefOf.Asexual })
		{
			Pawn pawn = Make(30);
			Assert.Empty(pawn.story.traits.allTraits);
			pawn.story.traits.GainTrait(new Trait(sexuality, 0, false));
			pawn.genes.AddGene(geneTimeDivider);
			PawnGenerator.TryGenerateSexualityTraitFor(pawn);
			Assert.Single(pawn.story.traits.allTraits);
		}
	}
}
