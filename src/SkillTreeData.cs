using UnityEngine;

/// <summary>
/// A row of a skill tree table. The per-job tree rows (SkillTreeJobData) are skill trees, so a
/// caller that only needs to know whether a job has a skill tree row can hold one as this type.
/// </summary>
public class SkillTreeData
{
}
