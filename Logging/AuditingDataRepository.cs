/*
 * Turns Entity Framework change-tracker entries into audit records and saves them to the log
 * database. A caller passes the entries of one save to GetLogEntries with a LogDataModel
 * describing the user and menu. Each added, modified or deleted entry becomes an AuditDataModel
 * whose old and new values are brace-wrapped "name":"value" strings. The caller then hands that
 * list to Log, which maps it to AuditData rows and writes them with one SaveChanges on the
 * LogContext this object owns. The first entry in the list acts as the master of every entry from
 * a different table.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Text;
using Logging.DomainModels;
using Logging.Model;
using Microsoft.EntityFrameworkCore;
using Microsoft.EntityFrameworkCore.ChangeTracking;
using Microsoft.EntityFrameworkCore.Metadata;

namespace Logging
{
    public class AuditingDataRepository 
    {
        /// <summary>
        /// Created in the constructor and released by Dispose. After Dispose it is null, so Log and
        /// GetKey fail if called afterwards.
        /// </summary>
        private LogContext _context;
        public AuditingDataRepository(string connectionString)
        {
            _context = new LogContext(connectionString);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the explicit Dispose path releases the context; a second call finds the field
            // null and returns.
            if (!disposing) return;
            if (_context == null) return;
            _context.Dispose();
            _context = null;
        }

        /// <summary>
        /// Copies each field declared directly on the source's runtime type into the target's
        /// instance field of the same name, public or not. Fields the source type inherits are not
        /// visited, and source fields with no match on the target are skipped. A null source or
        /// target leaves the target as it was.
        /// </summary>
        public void CopyObject<T>(object sourceObject, ref T destObject)
        {
            if (sourceObject == null || destObject == null)
                return;
            // Get the type of each object
            var sourceType = sourceObject.GetType();
            var targetType = destObject.GetType();
            // a value type is changed in one boxed copy, which goes back into destObject at the end
            object target = destObject;

            // Loop through the source fields
            foreach (var sourceField in sourceType.GetTypeInfo().DeclaredFields)
            {
                // Get the matching field in the destination object
                var targetField = targetType.GetField(sourceField.Name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                // If there is none, skip
                if (targetField == null)
                    continue;

                // Set the value in the destination
                targetField.SetValue(target, sourceField.GetValue(sourceObject));
            }
            // Writes the possibly boxed copy back through the ref parameter. If a matching field
            // has an incompatible type, SetValue throws before this point, and a reference-type
            // target may already be partly updated.
            destObject = (T)target;
        }
   

        /// <summary>
        /// Builds one AuditDataModel per added or deleted entry, and one per modified entry whose
        /// stored values differ; unchanged and detached entries add nothing. The list must hold at
        /// least one entry, because the first is read before the loop. Each modified or deleted
        /// entry costs a database query for its stored values.
        /// </summary>
        public List<AuditDataModel> GetLogEntries(List<EntityEntry> entries, LogDataModel logData)
        {
            var logEntries = new List<AuditDataModel>();
            // Example: entries for a dbo.Order with key 7 and two dbo.OrderLine rows give the
            // order entry empty master fields, and give each line MasterTableName dbo.Order and
            // MasterEntityId 7.
            var firstTableName = GetTableName(entries[0]);
            // Read from the current tracked value; a numeric key of zero or below, as it may be
            // before the row is saved, is recorded as "0".
            var primaryKey = GetPrimaryKeyValue(entries[0]);

            foreach (var entry in entries)
            {

                var tableName = GetTableName(entry);
                // Entries from the master's own table, the first entry included, get empty master
                // fields.
                var masterTable = firstTableName == tableName ? string.Empty : firstTableName;
                var masterEntity = firstTableName == tableName ? string.Empty : primaryKey;

                if (entry.State == EntityState.Added)
                {
                    var newData = new StringBuilder();
                    SetAddedProperties(entry, newData);
                    var logEntry = new AuditDataModel
                    {

                        AuditType = AuditTypes.Create,
                        TableName = tableName,
                        OldValue = null,
                        NewValue = newData.ToString(),
                        EntityId = GetPrimaryKeyValue(entry),
                        MasterTableName = masterTable,
                        MasterEntityId = masterEntity,
                        TimeAccessed = DateTime.UtcNow,
                        UserCode = logData.UserCode,
                        IPAddress = logData.IPAddress,
                        MenuCode = logData.MenuCode,
                        UserNameWin = logData.UserNameWin,
                        UserDescription = logData.UserDescription,
                        UserDescriptionAr = logData.UserDescriptionAr,
                        MenuDescription = logData.MenuDescription,
                        MenuDescriptionAr = logData.MenuDescriptionAr,
                        Remarks = "Inserting  " + logData.MenuDescription,
                        RemarksAr = "إضافة  " + logData.MenuDescriptionAr,
                    };
                    logEntries.Add(logEntry);
                }
                else if (entry.State == EntityState.Modified)
                {
                    var oldData = new StringBuilder();
                    var newData = new StringBuilder();
                    SetModifiedProperties(entry, oldData, newData);
                    // A modified entry whose current values all match the stored row produces no
                    // record.
                    if (oldData.Length > 0 || newData.Length > 0)
                    {
                        var logEntry = new AuditDataModel
                        {
                            AuditType = AuditTypes.Update,
                            TableName = tableName,
                            OldValue = oldData.ToString(),
                            NewValue = newData.ToString(),
                            TimeAccessed = DateTime.UtcNow,
                            UserCode = logData.UserCode,
                            EntityId = GetPrimaryKeyValue(entry),
                            MasterTableName = masterTable,
                            MasterEntityId = masterEntity,
                            IPAddress = logData.IPAddress,
                            MenuCode = logData.MenuCode,
                            UserNameWin = logData.UserNameWin,
                            UserDescription = logData.UserDescription,
                            UserDescriptionAr = logData.UserDescriptionAr,
                            MenuDescription = logData.MenuDescription,
                            MenuDescriptionAr = logData.MenuDescriptionAr,
                            Remarks = "Updating  " + logData.MenuDescription,
                            RemarksAr = "تعديل  " + logData.MenuDescriptionAr,
                        };
                        logEntries.Add(logEntry);
                    }
                }
                else if (entry.State == EntityState.Deleted)
                {

                    var oldData = new StringBuilder();
                    // Old values come from the database rather than the tracker, so the record
                    // shows what the row held before the delete.
                    SetDeletedProperties(entry, oldData);

                    var logEntry = new AuditDataModel
                    {

                        AuditType = AuditTypes.Delete,
                        TableName = tableName,
                        OldValue = oldData.ToString(),
                        NewValue = null,
                        TimeAccessed = DateTime.UtcNow,
                        UserCode = logData.UserCode,
                        EntityId = GetPrimaryKeyValue(entry),
                        MasterTableName = masterTable,
                        MasterEntityId = masterEntity,
                        IPAddress = logData.IPAddress,
                        MenuCode = logData.MenuCode,
                        UserNameWin = logData.UserNameWin,
                        UserDescriptionAr = logData.UserDescriptionAr,
                        MenuDescription = logData.MenuDescription,
                        MenuDescriptionAr = logData.MenuDescriptionAr,
                        Remarks = "Removing  " + logData.MenuDescription,
                        RemarksAr = "حذف  " + logData.MenuDescriptionAr,

                    };
                    logEntries.Add(logEntry);
                }


            }
            return logEntries;


        }


        /// <summary>
        /// Example: current values Id 3, Name "A" and a null Note give {"Id":"3","Name":"A"}. Null
        /// values are dropped, and the others are written in their default string form with no
        /// escaping. If every value is null, the builder stays empty and NewValue is an empty
        /// string.
        /// </summary>
        private void SetAddedProperties(EntityEntry entry, StringBuilder newData)
        {
            foreach (string prop in entry.CurrentValues.Properties.Select(x => x.Name))
            {
                var value = entry.CurrentValues[prop];
                if (value != null)
                {
                    newData.AppendFormat("\"{0}\":\"{1}\",", prop, value);
                }
            }
            if (newData.Length > 0)
            {
                // Drops the comma left after the last pair before wrapping the text in braces.
                newData.Remove(newData.Length - 1, 1);
                newData.Insert(0, @"{");
                newData.Append(@"}");
            }
        }


        /// <summary>
        /// Finds T's primary key in this context's model and reads it by reflection. T must be
        /// mapped in LogContext with exactly one key property holding an int; otherwise Single or
        /// the int cast throws.
        /// </summary>
        public virtual int GetKey<T>(T entity)
        {
            var keyName = _context.Model.FindEntityType(typeof(T)).FindPrimaryKey().Properties.Select(x => x.Name).Single();
            return (int)entity.GetType().GetProperty(keyName).GetValue(entity, null);
        }

        private void SetDeletedProperties(EntityEntry entry, StringBuilder oldData)
        {

            // Queries the database for the row as it is currently stored.
            var databaseValues = entry.GetDatabaseValues();

            foreach (string prop in databaseValues.Properties.Select(x => x.Name))
            {
                var value = databaseValues[prop];
                if (value != null)
                {
                    oldData.AppendFormat("\"{0}\":\"{1}\",", prop, value);
                }
            }
            if (oldData.Length > 0)
            {
                oldData.Remove(oldData.Length - 1, 1);
                oldData.Insert(0, @"{");
                oldData.Append(@"}");
            }
        }

        /// <summary>
        /// Compares the values stored in the database, rather than the tracker's OriginalValues,
        /// with the current values, so a property marked modified but set back to its stored value
        /// is skipped. Example: Name stored as "A" and now "B" gives old {"Name":"A"} and new
        /// {"Name":"B"}. A null on either side is written as nothing between the quotes. Both
        /// builders gain a pair together, so they end up both empty or both non-empty.
        /// </summary>
        private void SetModifiedProperties(EntityEntry entry, StringBuilder oldData, StringBuilder newData)
        {
            var databaseValues = entry.GetDatabaseValues();

            foreach (var prop in entry.OriginalValues.Properties)
            {
                var original = databaseValues[prop];
                var current = entry.CurrentValues[prop];

                // object.Equals compares boxed values by value, so equal numbers or strings count
                // as unchanged.
                if (!Equals(original, current))
                {
                    newData.AppendFormat("\"{0}\":\"{1}\",", prop.Name, current);
                    oldData.AppendFormat("\"{0}\":\"{1}\",", prop.Name, original);
                }
            }
            if (newData.Length > 0)
            {
                newData.Remove(newData.Length - 1, 1);
                newData.Insert(0, "{");
                newData.Append(@"}");
            }
            if (oldData.Length > 0)
            {
                oldData.Remove(oldData.Length - 1, 1);
                oldData.Insert(0, "{");
                oldData.Append(@"}");
            }
        }

        /// <summary>
        /// Names the table after the entity's base class, so an instance of a class derived from
        /// Customer is logged as Customer; when the base is Object, the class's own name is used.
        /// Bases named CreateModify or Creation give an empty name. The schema comes from the
        /// Relational:Schema annotation on the base type's entity type, otherwise dbo. When the
        /// base is Object that lookup finds nothing, so a plain Customer gives dbo.Customer.
        /// </summary>
        private string GetTableName(EntityEntry dbEntry)
        {
            var tableName = dbEntry.Entity.GetType().BaseType.Name;
            if (tableName == "Object")
            {
                try
                { tableName = dbEntry.Entity.GetType().Name; }
                catch (Exception)
                { }

            }

            string schema = "dbo";
            if (tableName == "CreateModify" || tableName == "Creation" || tableName == "Object")
                return string.Empty;
            // Any lookup error is swallowed and the schema stays dbo.
            try
            {
                if (dbEntry.Context.Model.FindEntityType(dbEntry.Entity.GetType().BaseType) != null)
                {
                    var schemaAnnotation = dbEntry.Context.Model.FindEntityType(dbEntry.Entity.GetType().BaseType)
                        .GetAnnotations().FirstOrDefault(a => a.Name == "Relational:Schema");
                    schema = schemaAnnotation == null || schemaAnnotation.Value == null ? "dbo" : schemaAnnotation.Value.ToString();
                }
            }
            catch (Exception)
            {
            }
            return $"{schema}.{tableName}";
        }

        /// <summary>
        /// Only the first key property is used, so a composite key logs just its first part.
        /// </summary>
        private string GetPrimaryKeyValue(EntityEntry entry)
        {
            // Retrieve the primary key value of the entry.
            var primaryKeys = entry.Metadata.FindPrimaryKey().Properties
                        .Select(p => entry.Property(p.Name).CurrentValue)
                        .ToArray<object>();
            var id = primaryKeys[0];
            // Null, and numeric or boolean keys of zero or below, give "0"; any other value uses
            // ToString. Examples: 42 gives "42", -1 or null gives "0", and a Guid gives its text
            // form.
            return Convert.GetTypeCode(id) is TypeCode.Empty or (>= TypeCode.Boolean and <= TypeCode.Decimal) && Convert.ToInt64(id) <= 0 ? "0" : id.ToString();
        }




        /// <summary>
        /// Maps each model to an AuditData row keyed by a new Guid, because LogContext never lets
        /// the database generate that key. All rows are then saved in one SaveChanges call. An
        /// empty list returns before the context is touched.
        /// </summary>
        public void Log(List<AuditDataModel> models)
        {
            var auditData = new List<AuditData>(
                models.Select(
                    model => new AuditData
                    {
                        UserCode = model.UserCode,
                        UserDescription = model.UserDescription,
                        UserDescriptionAr = model.UserDescriptionAr,
                        MenuCode = model.MenuCode,
                        MenuDescription = model.MenuDescription,
                        MenuDescriptionAr = model.MenuDescriptionAr,
                        Remarks = model.Remarks,
                        RemarksAr = model.RemarksAr,
                        TimeAccessed = model.TimeAccessed,
                        AuditId = Guid.NewGuid(),
                        AuditType = GetAuditType(model.AuditType),
                        TableName = model.TableName,
                        EntityId = model.EntityId,
                        MasterTableName = model.MasterTableName,
                        MasterEntityId = model.MasterEntityId,
                        NewValue = model.NewValue,
                        OldValue = model.OldValue,
                        Ipaddress = model.IPAddress,
                        UserNameWin = model.UserNameWin
                    })
                );
            if (!auditData.Any())
                return;

            _context.AuditData.AddRange(auditData);
            _context.SaveChanges();

        }

        /// <summary>
        /// Produces the single character stored in the fixed-length AuditType column; Update and
        /// any other value become U.
        /// </summary>
        private string GetAuditType(AuditTypes auditType)
        {
            string type = "";

            switch (auditType)
            {
                case AuditTypes.Create:
                    type = "C"; //Add
                    break;
                case AuditTypes.Delete:
                    type = "D"; // delete
                    break;

                default:
                    type = "U"; // update
                    break;
            }
            return type;
        }

    }
}
