// The game's part at start, then one pawn from the arguments (AGE GENDER [GENE_DEFNAME ...]) and what the mod made of it.
using System;
using System.Linq;
using RimWorld;
using Verse;
using Verse.AI;

// Loads the Xoa assembly before generating the pawn, then prints the pawn's life stage, gender,
// looks, hediffs, traits and the commonality of each mental break.
ModStart.Load(typeof(Xoa.XoaHelper).Assembly);
// Arguments are age, gender and any gene defNames, so "20 Female" asks for a 20-year-old female
// with no extra genes; Enum.Parse throws on an unknown gender name.
Pawn pawn = PawnGenerator.GeneratePawn(Enum.Parse<Gender>(args[1]), int.Parse(args[0]), args.Skip(2).Select(x => DefDatabase<GeneDef>.GetNamed(x)));
Console.WriteLine("life stage: " + pawn.ageTracker.CurLifeStage.defName);
Console.WriteLine("gender: " + pawn.gender);
Console.WriteLine("body type: " + pawn.story.bodyType.defName);
Console.WriteLine("head: " + pawn.story.headType.defName);
Console.WriteLine("beard: " + pawn.style.beardDef.defName);
foreach (Hediff hediff in pawn.health.hediffSet.hediffs)
{
	Console.WriteLine("hediff: " + hediff.def.defName + " on " + hediff.part.def.defName);
}
foreach (Trait trait in pawn.story.traits.allTraits)
{
	Console.WriteLine("trait: " + trait.def.defName);
}
foreach (MentalBreakDef mentalBreak in DefDatabase<MentalBreakDef>.AllDefs)
{
	// A new worker is built for each def and scores only this pawn.
	Console.WriteLine(mentalBreak.mentalState.category + " break: " + new MentalBreakWorker { def = mentalBreak }.CommonalityFor(pawn));
}
