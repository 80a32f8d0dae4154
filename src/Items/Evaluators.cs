/*
 * Picks an evaluator object for a scene location and gives it helpers that answer game-state
 * queries as integers. BaseSceneEvaluator reads variables and inventory through the
 * AdventureManager singleton it captures at construction, and item answers through AdventureScene.
 * Subclasses override EvaluateExpression to answer expressions by id.
 * Evaluators.CreateEvaluator(int) always returns null; the Location overload does the actual
 * mapping.
 */
using UnityEngine;

public class Evaluators {

    //provide instance methods for Evaluator classes derived from BaseSceneEvaluator
    //IMPORTANT! method must have a prefix "__"

    public static BaseSceneEvaluator CreateEvaluator(int location) {
        return null;
    }
}

public class BaseSceneEvaluator {
    public AdventureManager managerScript;

    /// <summary>
    /// Captures AdventureManager.Instance once, so later changes to that property are not seen by
    /// this evaluator.
    /// </summary>
    public BaseSceneEvaluator() {
        managerScript = AdventureManager.Instance;
    }

    public int __getVar(int variableId) {
        return managerScript.GetVariable(variableId);
    }

    /// <summary>
    /// Turns presence into 1 or 0, so it shares the int return type of the other helpers.
    /// </summary>
    public int __inInventory(int itemId) {
        return managerScript.HasUIItem(itemId) ? 1 : 0;
    }

    public int __invItemCount(int itemId) {
        return managerScript.GetUIItemCount(itemId);
    }

    /// <summary>
    /// Looks the item up in the current scene and forwards the call; items that keep the base
    /// CustomEvaluate answer 0.
    /// </summary>
    public int __callItem(int itemId, int evalType, int intParam = 0, string stringParam = null) {
        BaseAdventureItem item = AdventureScene.Instance.GetAdventureItem(itemId);
        return item.CustomEvaluate(evalType, intParam, stringParam);
    }

    /// <summary>
    /// Every id answers 0 unless a subclass overrides this.
    /// </summary>
    public virtual int EvaluateExpression(int expressionID) {
        return 0;
    }

    /// <summary>
    /// Any location without a case logs a warning and returns null, so callers must check the
    /// result.
    /// </summary>
    public static BaseSceneEvaluator CreateEvaluator(Location location) {
        switch (location) {
            case Location.Poczatek: return new PoczatekEvaluator();
            case Location.Czajnik: return new CzajnikEvaluator();
            case Location.Labirynt: return new LabiryntEvaluator();
            case Location.Kuchnia: return new KuchniaEvaluator();
            case Location.Lazienka: return new LazienkaEvaluator();
            case Location.Biblioteka: return new BibliotekaEvaluator();
            case Location.Bawialnia: return new BawialniaEvaluator();
            case Location.Zegar: return new ZegarEvaluator();
            case Location.Rasputin: return new RasputinEvaluator();
            case Location.Ogrod: return new OgrodEvaluator();
            case Location.Wulkan: return new WulkanEvaluator();
            case Location.Wyspa: return new WyspaEvaluator();
            case Location.Wieliczka: return new WieliczkaEvaluator();
            case Location.Budowa: return new BudowaEvaluator();
            case Location.Termity: return new TermityEvaluator();
            case Location.Slimaki: return new SlimakiEvaluator();
            case Location.Stalagnat: return new StalagnatEvaluator();
            case Location.Rury: return new RuryEvaluator();
            case Location.Wieza: return new WiezaEvaluator();
            case Location.Final: return new FinalEvaluator();
            default: Debug.LogWarning(string.Format("No evalutor class for location \"{0}\"", location)); return null;
        }
    }
}
