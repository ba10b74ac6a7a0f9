/*
 * Makes pawns with the time-divider gene favour aggressive mental breaks. During generation, it
 * also gives such a pawn a gay or bisexual trait unless it is already gay, bisexual or asexual.
 */
using HarmonyLib;
using RimWorld;
using Verse;
using Verse.AI;

namespace Xoa
{
	[HarmonyPatch(typeof(MentalBreakWorker), "CommonalityFor")]
	public static class MentalBreakWorker__CommonalityFor
	{
		[HarmonyPostfix]
		public static void Postfix(MentalBreakWorker __instance, ref float __result, ref Pawn pawn)
		{
			MentalBreakDef mentalBreak = __instance.def;
			if (pawn.genes != null && mentalBreak.mentalState != null && mentalBreak.mentalState.category == MentalStateCategory.Aggro && XoaHelper.IsXoaMind(pawn))
			{
				// Zero weights stay zero, but any positive aggro weight grows huge, for example
				// 0.5 becomes 499999.5, which dwarfs every other break's commonality.
				__result *= 999999f;
			}
		}
	}

	[HarmonyPatch(typeof(PawnGenerator), "TryGenerateSexualityTraitFor")]
	public static class PawnGenerator__TryGenerateSexualityTraitFor
	{
		[HarmonyPostfix]
		private static void Postfix(ref Pawn pawn)
		{
			// Pawns already gay, bisexual or asexual are left alone.
			if (!pawn.story.traits.HasTrait(TraitDefOf.Gay) && !pawn.story.traits.HasTrait(TraitDefOf.Bisexual) && !pawn.story.traits.HasTrait(TraitDefOf.Asexual) && XoaHelper.IsXoaMind(pawn))
			{
				// Rand.Value lies in [0,1), so a pawn gets Gay about 60% of the time and Bisexual
				// otherwise.
				if (Rand.Value < 0.6f)
				{
					pawn.story.traits.GainTrait(new Trait(TraitDefOf.Gay, 0, false));
				}
				else
				{
					pawn.story.traits.GainTrait(new Trait(TraitDefOf.Bisexual, 0, false));
				}
			}
		}
	}
}
