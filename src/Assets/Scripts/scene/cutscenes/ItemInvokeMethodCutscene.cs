/*
 * Calls a named public method on an adventure item by reflection, passing a string and an int
 * argument. The constructor reads the item id, names and arguments and tries to resolve the
 * method. Start retries that lookup if it failed, invokes the method and finishes in the same
 * call.
 */
using System.Reflection;
using UnityEngine;
public class ItemInvokeMethodCutscene : Cutscene
{
    public const string DEFAULT_CLASSNAME = "BaseAdventureItem";

    public int itemId;
    public BaseAdventureItem item;
    public string className;
    public string methodName;
    public string stringParam;
    public int intParam;

    public MethodInfo method;
    public ItemInvokeMethodCutscene(GameBinaryReader reader): base(reader)
    {
        this.itemId = reader.ReadInt32();
        this.className = reader.ReadString();
        this.methodName = reader.ReadString();
        this.stringParam = reader.ReadString();
        this.intParam = reader.ReadInt32();
        FindMethod();
    }
	
	/// <summary>
	/// Once the MethodInfo is found it is cached, and later calls return true at once. The lookup
	/// uses only the method name on the item's runtime type, while Start passes (string, int), so
	/// the target must accept that signature.
	/// </summary>
	protected bool FindMethod()
	{
		if (this.method != null)
		{
			return true;
		}
		this.item = AdventureScene.Instance.GetAdventureItem(this.itemId);
        if (this.item == null) 
        {
            UnityEngine.Debug.LogWarning(string.Format("ItemInvokeMethodCutscene ::ItemId {0} not found", this.itemId));
			return false;
        }
		
		this.method = item.GetType().GetMethod(methodName);
        if (this.method == null) 
        {
            UnityEngine.Debug.LogWarning(string.Format("ItemInvokeMethodCutscene ::Method \"{0}\" not found", this.methodName));
			return false;
        }	
        return this.method != null;
	}
		
    public override void Start()
    {
        base.Start();
		IsPlaying = FindMethod();
		if (IsPlaying) 
		{
			// The call is synchronous, so IsPlaying can be cleared right after it. An exception
			// thrown by the target arrives wrapped in a TargetInvocationException.
			method.Invoke(this.item, new object[]{ stringParam, intParam});
            
			IsPlaying = false;	
		}
    }
}
