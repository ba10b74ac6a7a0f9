/*
 * After a gene change, a pawn that has just gained the tiny-body gene and is not female is made
 * female, and a male body type is swapped for the female one. Once that happens, a head that no
 * longer matches the new gender is rerolled, any beard the pawn can no longer want is removed, and
 * the pawn's graphics are rebuilt.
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
	public static class Pawn_GeneTracker__Notify_GenesChanged
	{
		[HarmonyPostfix]
		public static void Postfix(Pawn_GeneTracker __instance, GeneDef addedOrRemovedGene)
		{
			bool changed = false;
			Pawn pawn = __instance.pawn;
			// IsXoaSized passing here means the changed gene was added rather than removed.
			if (addedOrRemovedGene == XoaHelper.geneXoaBody && XoaHelper.IsXoaSized(pawn) && pawn.gender != Gender.Female)
			{
				pawn.gender = Gender.Female;
				if (pawn.story.bodyType == BodyTypeDefOf.Male)
				{
					pawn.story.bodyType = BodyTypeDefOf.Female;
				}
				changed = true;
			}
			if (changed)
			{
				// A head is replaced only if it is gendered and mismatches the new gender, and the
				// replacement comes from head types flagged randomChosen; if no head fits, only a
				// warning is logged.
				if (pawn.story.headType.gender != Gender.None && pawn.story.headType.gender != pawn.gender && !pawn.story.TryGetRandomHeadFromSet((from x in DefDatabase<HeadTypeDef>.AllDefs
				where x.randomChosen
				select x)))
				{
					Log.Warning("Couldn't find an appropriate head after changing pawn gender.");
				}
				if (!pawn.style.CanWantBeard && pawn.style.beardDef != BeardDefOf.NoBeard)
				{
					pawn.style.beardDef = BeardDefOf.NoBeard;
				}
				// Without this, the renderer keeps drawing the old body, head and beard.
				pawn.Drawer.renderer.SetAllGraphicsDirty();
			}
		}
	}
}
