/*
 * When the slimy-body gene is added or removed, a bite-giving hediff is attached to the pawn's
 * jaw, or the first such hediff is taken off.
 */
using RimWorld;
using Verse;
using HarmonyLib;
using System.Linq;
using UnityEngine;
using Verse.AI;

namespace Xoa
{
	[HarmonyPatch(typeof(Pawn_GeneTracker), "Notify_GenesChanged")]
	public static class Pawn_GeneTracker__Notify_GenesChanged_SlimyBody
	{
		[HarmonyPostfix]
		public static void Postfix(Pawn_GeneTracker __instance, GeneDef addedOrRemovedGene)
		{
			Pawn pawn = __instance.pawn;
			// First throws if the race's body has no part whose def is named Jaw.
			BodyPartRecord jaw = pawn.def.race.body.AllParts.First(x => x.def.defName == "Jaw");
			if (addedOrRemovedGene == XoaHelper.geneSlimyBody)
			{
				if (XoaHelper.IsXoaSlime(pawn))
				{
					pawn.health.AddHediff(XoaHelper.BiteHediff, jaw);
				}
				else
				{
					// Only the first matching hediff is removed, even if the pawn has more than
					// one.
					Hediff hediff = pawn.health.hediffSet.hediffs.FirstOrDefault(x => x.def == XoaHelper.BiteHediff);
					if (hediff != null)
					{
						pawn.health.RemoveHediff(hediff);
					}
				}
			}
		}
	}
}
