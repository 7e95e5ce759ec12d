using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using DAL.BasicData;
using Logging.Model;
using Microsoft.EntityFrameworkCore;
using Models.BasicData;
using SST.ExtensionMethods.Paging;

namespace BLL.BasicData.AppServices
{
    /// <summary>
    /// Holds the context and LogData for services that don't map a single table.
    /// </summary>
    public abstract class AppService
    {
        protected readonly BasicDataContext _context;

        protected AppService(BasicDataContext context)
        {
            _context = context;
        }

        /// <summary>
        /// Passed to every SaveChangesAsync; it stays null unless the caller sets it first.
        /// </summary>
        public LogDataModel LogData { get; set; }
    }

    // Reads, saves and removes the rows of one table as their DTOs; a DTO's Audit is stored in the
    // CreateModify / Creation columns of its row.
    public abstract class AppService<TEntity, TDto, TKey> : AppService
        where TEntity : class, new()
        where TDto : class, new()
    {
        /// <summary>
        /// Null when TDto has no Audit property; ToDto and Fill then skip audit handling.
        /// </summary>
        private static readonly PropertyInfo AuditProperty = typeof(TDto).GetProperty("Audit");

        protected AppService(BasicDataContext context) : base(context)
        {
        }

        // The error of a get, update or delete of a row that does not exist.
        protected virtual string NotExist => $"{typeof(TEntity).Name} not exist";

        /// <summary>
        /// Only the first key column is used, and Save needs a TDto property with the same name.
        /// </summary>
        private string KeyName => _context.Model.FindEntityType(typeof(TEntity)).FindPrimaryKey().Properties[0].Name;

        // The rows with the related rows that their DTOs show.
        protected IQueryable<TEntity> Query => _context.Model.FindEntityType(typeof(TEntity)).GetNavigations()
            .Aggregate(_context.Set<TEntity>().AsQueryable(), (query, navigation) => query.Include(navigation.Name));

        public async Task<List<TDto>> GetAll()
        {
            // Mapping runs after loading because ToDto cannot be translated to SQL.
            return (await Query.ToListAsync()).Select(ToDto).ToList();
        }

        public async Task<TDto> GetById(TKey id)
        {
            var entity = await Find(id);
            // Find loads no related rows, so each reference and collection is loaded here.
            foreach (var navigation in _context.Entry(entity).Navigations)
                await navigation.LoadAsync();
            return ToDto(entity);
        }

        // Inserts the value when id is the key's default, else updates that row; the key goes back into the value.
        public async Task<bool> Save(TDto value, TKey id = default)
        {
            // An id equal to the default (0, or null for a string key) means insert, so a row
            // keyed 0 can't be updated here.
            var isNew = EqualityComparer<TKey>.Default.Equals(id, default);
            var entity = isNew ? new TEntity() : await Find(id);
            var key = typeof(TDto).GetProperty(KeyName);
            // The key is forced to id so that Fill, which copies every plain property, cannot
            // change the row's key.
            if (!isNew)
                key.SetValue(value, id);
            Fill(entity, value);
            if (isNew)
                _context.Add(entity);
            await _context.SaveChangesAsync(LogData);
            // Reads back the database-generated key after an insert.
            key.SetValue(value, _context.Entry(entity).Property(KeyName).CurrentValue);
            return true;
        }

        public async Task Remove(TKey id)
        {
            _context.Remove(await Find(id));
            await _context.SaveChangesAsync(LogData);
        }

        protected async Task<TEntity> Find(TKey id)
        {
            // FindAsync looks at tracked rows before querying; a missing row throws with the
            // NotExist text.
            return await _context.Set<TEntity>().FindAsync(id) ?? throw new Exception(NotExist);
        }

        protected virtual TDto ToDto(TEntity entity)
        {
            var dto = Mapper.Map<TDto>(entity);
            // Audit gets its own object, filled from the entity's columns that have matching
            // names.
            AuditProperty?.SetValue(dto, Mapper.Copy(entity, Activator.CreateInstance(AuditProperty.PropertyType)));
            return dto;
        }

        // An update keeps the audit columns that the value's Audit leaves empty.
        protected virtual void Fill(TEntity entity, TDto value)
        {
            Mapper.Copy(value, entity);
            if (AuditProperty?.GetValue(value) is object audit)
                Mapper.Copy(audit, entity, skipNulls: true);
        }

        // When IsQuickSearch, only the rows whose Name or Arabic_Name holds SrchQuickSearch; then the page asked for.
        protected List<TDto> Search(BasicQuickSearchDto search)
        {
            // Copied to a local so the query captures a string rather than a model lookup.
            var keyName = KeyName;
            var query = _context.Set<TEntity>().AsQueryable();
            if (search.IsQuickSearch)
                query = query.Where(e => EF.Property<string>(e, "Name").Contains(search.SrchQuickSearch)
                    || EF.Property<string>(e, "Arabic_Name").Contains(search.SrchQuickSearch));
            // Ordering by key keeps pages stable; ToDto runs in memory, and the rows here have no
            // related rows loaded.
            return query.OrderBy(e => EF.Property<TKey>(e, keyName)).Paging(search.PagingRequest).AsEnumerable().Select(ToDto).ToList();
        }
    }
}
