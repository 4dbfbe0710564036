/*
 * Declares no members; it is marked serializable but carries no values.
 */
using System;

namespace SharedGarveraEntity.Entity
{
    [Serializable]
    public class YAMLConfig
    {
    }
}
