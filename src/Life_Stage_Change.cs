/*
 * Replaces the life stage the game reports for humanlike pawns that carry the tiny-body gene,
 * choosing between the two Xoa stages by biological age; every other pawn keeps the stage the game
 * computed.
 */
using RimWorld;
using Verse;
using HarmonyLib;

namespace Xoa
{
    public class Life_Stage_Change
    {
        [HarmonyPatch(typeof(Pawn_AgeTracker), "CurLifeStage", MethodType.Getter)]
        private static class Pawn_AgeTracker__CurLifeStage
        {
            private static void Postfix(ref Pawn ___pawn, ref LifeStageDef __result)
            {
                if (___pawn.RaceProps.Humanlike && ___pawn.ageTracker != null && XoaHelper.IsXoaSized(___pawn))
                {
                    // Thirteen is the cutoff: a pawn aged 12 gets the child stage and one aged 13
                    // gets the adult stage.
                    if (___pawn.ageTracker.AgeBiologicalYears < 13)
                    {
                        __result = XoaHelper.lifeStageXoaChild;
                    }
                    else
                    {
                        __result = XoaHelper.lifeStageXoaAdult;
                    }
                }
            }
        }
    }
}
