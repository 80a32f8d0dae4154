/*
 * ANDs a set of requirements. Evaluate is true for a null or empty array, checks them in array
 * order and stops at the first false.
 */
using UnityEngine;

public class RequirementsCheck : IRequirement
{
	protected IRequirement[] requirements;

    public RequirementsCheck(params IRequirement[] requirements)
    {
		this.requirements = requirements;
    }

	public bool Evaluate()
	{
		if (this.requirements == null)
		{
			return true;
		}
		for (int i = 0; i < this.requirements.Length; i++)
		{
			if (!this.requirements[i].Evaluate())
			{
				return false;
			}
		}
		return true;
	}
}
