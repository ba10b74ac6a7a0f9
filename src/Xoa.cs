/*
 * Applies the assembly's Harmony patches at game startup. XoaHelper holds the gene, hediff and
 * life-stage defs and the gene checks that those patches share.
 */
using Verse;
using HarmonyLib;
using RimWorld;

namespace Xoa
{
	[StaticConstructorOnStartup]
	public class Xoa
	{
		static readonly Harmony harmony;

		static Xoa()
		{
			harmony = new Harmony("xoa");
			// PatchAll applies every HarmonyPatch class in this assembly under the id created
			// above.
			harmony.PatchAll();	
		}
	}
	public class XoaHelper
    {
		/// <summary>
		/// Each def is looked up by name the first time XoaHelper is used, so the defs must be
		/// loaded by then; the true argument makes GetNamed report a missing name.
		/// </summary>
		public static readonly GeneDef geneXoaBody = DefDatabase<GeneDef>.GetNamed("Xoa_TinyBody", true);

		public static readonly GeneDef geneTimeDivider = DefDatabase<GeneDef>.GetNamed("Xoa_TimeDivider", true);

		public static readonly GeneDef geneSlimyBody = DefDatabase<GeneDef>.GetNamed("Xoa_SlimyBody", true);

		public static readonly HediffDef BiteHediff = DefDatabase<HediffDef>.GetNamed("XoaBiteGiver", true);

		public static readonly LifeStageDef lifeStageXoaAdult = DefDatabase<LifeStageDef>.GetNamed("XoaAdult", true);

		public static readonly LifeStageDef lifeStageXoaChild = DefDatabase<LifeStageDef>.GetNamed("XoaChild", true);

		/// <summary>
		/// Each check requires a humanlike race and a non-null gene tracker before calling HasGene,
		/// so a pawn without genes returns false.
		/// </summary>
		public static bool IsXoaSized(Pawn pawn)
		{
			return pawn.RaceProps.Humanlike && pawn.genes != null && pawn.genes.HasGene(geneXoaBody);
		}

		public static bool IsXoaMind(Pawn pawn)
		{
			return pawn.RaceProps.Humanlike && pawn.genes != null && pawn.genes.HasGene(geneTimeDivider);
		}

		public static bool IsXoaSlime(Pawn pawn)
		{
			return pawn.RaceProps.Humanlike && pawn.genes != null && pawn.genes.HasGene(geneSlimyBody);
		}
	}
}
