/*
 * Read-only description of a data source instance: its type, id and name.
 */
using System;

namespace Comet.Common.Contracts.Interfaces;

public interface ILegacyDataSourceInstance
{
    string DataSourceType { get; }
    Guid Id { get; }
    string Name { get; }
}
