/*
 * Looks up ADO.NET data providers registered with DbProviderFactories and reports whether they are
 * present and which versions they have. The constructor loads the factory table once, and every
 * other method reads it. The two version getters find a row by invariant name, take the assembly
 * part of its AssemblyQualifiedName, load that assembly and read a version from it. The
 * registration checks instead scan every row and compare column text. A missing row or assembly
 * name yields null or false, while a failed load surfaces as an exception from Assembly.Load.
 */
namespace DbProvidersEnum.Name
{
  using System;
  using System.Data;
  internal class DbProviderLookup
  {
    /// <summary>
    /// Table of registered factories, one row per provider; each public method throws
    /// ArgumentNullException if it is null.
    /// </summary>
    private DataTable providerTable;
    public DbProviderLookup()
    {
      providerTable = System.Data.Common.DbProviderFactories.GetFactoryClasses();
    }

    /// <summary>
    /// A null version makes any row with this invariant name count as registered.
    /// </summary>
    public bool IsProviderRegistered(string invariantName)
    {
      return IsProviderVersionRegistered(invariantName, null);
    }

    public string GetFileVersion(string providerName)
    {
      if (providerTable == null)
        throw new System.ArgumentNullException();
      string version = null;
      string assemblyName = null;
      // Rows.Find works on the table's primary key, the provider's invariant name.
      DataRow row = providerTable.Rows.Find(providerName);
      if (row == null)
        return version;
      object qualifiedName = row["AssemblyQualifiedName"];
      if (qualifiedName == null)
        return version;
      string[] parts = qualifiedName.ToString().Split(new char[] { ',' }, 2);
      if (parts.Length > 1)
        assemblyName = parts[1].Trim();
      if (assemblyName == null || assemblyName == "")
        return version;
      System.Reflection.Assembly assembly = System.Reflection.Assembly.Load(assemblyName);
      // Only the first file-version attribute is used, and an assembly without one yields null.
      object[] attributes = assembly.GetCustomAttributes(typeof(System.Reflection.AssemblyFileVersionAttribute), false);
      if (attributes == null || attributes.Length <= 0)
        return version;
      System.Reflection.AssemblyFileVersionAttribute fileVersion = attributes[0] as System.Reflection.AssemblyFileVersionAttribute;
      if (fileVersion != null)
        version = fileVersion.Version;
      return version;
    }

    public string GetAssemblyVersion(string providerName)
    {
      if (providerTable == null)
        throw new System.ArgumentNullException();
      string version = null;
      string assemblyName = null;
      // Same lookup and name parsing as GetFileVersion; only where the version comes from differs.
      DataRow row = providerTable.Rows.Find(providerName);
      if (row == null)
        return version;
      object qualifiedName = row["AssemblyQualifiedName"];
      if (qualifiedName == null)
        return version;
      string[] parts = qualifiedName.ToString().Split(new char[] { ',' }, 2);
      if (parts.Length > 1)
        assemblyName = parts[1].Trim();
      if (assemblyName == null || assemblyName == "")
        return version;
      System.Reflection.Assembly assembly = System.Reflection.Assembly.Load(assemblyName);
      string fullName = assembly.FullName;
      string[] nameParts = fullName.Split(new char[] { ',' });
      // FullName is "Name, Version=x, Culture=..., PublicKeyToken=...", so element 1 is "
      // Version=x"; the number alone is returned.
      version = nameParts[1].Trim().Substring("Version=".Length);
      return version;
    }

    /// <summary>
    /// Scans the rows in order rather than using Find, and returns on the first row whose name
    /// matches and, if a version is given, whose version matches too.
    /// </summary>
    public bool IsProviderVersionRegistered(string invariantName, string version)
    {
      if (providerTable == null)
        throw new System.ArgumentNullException();
      foreach (DataRow row in providerTable.Rows)
      {
        if (!MatchesInvariantName(row, invariantName))
          continue;
        if (version == null)
          return true;
        if (MatchesVersion(row, version))
          return true;
      }
      return false;
    }

    private bool MatchesInvariantName(DataRow row, string invariantName)
    {
      foreach (DataColumn column in providerTable.Columns)
      {
        string columnName = column.ColumnName;
        if (columnName == "InvariantName")
        {
          string value = row[column].ToString();
          // A case-sensitive comparison in the current culture, so invariant names must match
          // exactly.
          if (string.Compare(value, invariantName) == 0)
            return true;
        }
      }
      return false;
    }

    private bool MatchesVersion(DataRow row, string version)
    {
      foreach (DataColumn column in providerTable.Columns)
      {
        string columnName = column.ColumnName;
        if (columnName == "AssemblyQualifiedName")
        {
          string value = row[column].ToString();
          if (value.Contains("Version=" + version))
            return true;
        }
      }
      return false;
    }
  }
}
