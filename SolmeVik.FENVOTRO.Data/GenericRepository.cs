/*
 * Gives typed query and write helpers for one entity type over a sqlite-net async connection. The
 * connection is either passed in, so it can be shared, or opened on its own path. Reads build on
 * Table<T> or FindAsync, and writes pass straight to the connection's insert, update and delete
 * calls.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;
using SQLite;


namespace SolmeVik.FENVOTRO.Data
{
    /// <summary>
    /// 泛型存储库
    /// </summary>
    public class GenericRepository<T> : IGenericRepository<T> where T : class, new()
    {
        /// <summary>
        /// 表格
        /// </summary>
        private SQLiteAsyncConnection _Table;
        /// <summary>
        /// IQueryable
        /// </summary>
        public AsyncTableQuery<T> AsQueryable()
        {
            // Returns an unexecuted query, so callers can chain filters before running
            // ToListAsync.
            return _Table.Table<T>();
        }

        /// <summary>
        /// 构造方法
        /// </summary>
        public GenericRepository(SQLiteAsyncConnection db)
        {
            _Table = db;
        }
        /// <summary>
        /// 构造方法，db连接字符串
        /// </summary>
        public GenericRepository(string dbPath)
        {
            _Table = new SQLiteAsyncConnection(dbPath, true);
        }

        /// <summary>
        /// 获取全部数据
        /// </summary>
        public async Task<List<T>> GetAll()
        {
            return await _Table.Table<T>().ToListAsync();
        }

        /// <summary>
        /// 按条件返回集合
        /// </summary>
        /// <typeparam name="TValue">排序的类型参数</typeparam>
        /// <param name="predicate">lambra表达式</param>
        /// <param name="orderBy">按属性排序</param>
        public async Task<List<T>> Where<TValue>(Expression<Func<T, bool>> predicate = null, Expression<Func<T,TValue>> orderBy = null)
        {
            // Each clause is added only when supplied, so with both arguments null this returns
            // the whole table, like GetAll. The order is ascending. A call with only a predicate
            // binds to the single-result Where overload, because TValue cannot be inferred.
            AsyncTableQuery<T> rtn = _Table.Table<T>();
            if (predicate!=null)
            {
                rtn = rtn.Where(predicate);
            }
            if (orderBy != null)
            {
                rtn = rtn.OrderBy(orderBy);
            }
            return await rtn.ToListAsync();
        }
        /// <summary>
        /// 按主键获取记录
        /// </summary>
        public async Task<T> Get(int id)
        {
            // Looks up the row by primary key and yields null when no row has that key.
            return await _Table.FindAsync<T>(id);
        }

        /// <summary>
        /// 通过生成的进行搜查
        /// </summary>
        public async Task<T> Where(Expression<Func<T, bool>> predicate)
        {
            // Gives the first matching row, or null when none matches.
            return await _Table.FindAsync<T>(predicate);
        }



        /// <summary>
        /// 插入数据，返回插入的值
        /// </summary>
        public async Task<int> Insert(T entity)
        {
            // The result is the number of rows added, not the entity. sqlite-net writes an
            // auto-increment key back onto the entity.
            return await _Table.InsertAsync(entity);
        }

        /// <summary>
        /// 更新数据，返回更新的值
        /// </summary>
        public async Task<int> Update(T entity)
        {
            // The row is matched by T's primary key, and the result is 0 when no row matches.
            return await _Table.UpdateAsync(entity);
        }

        /// <summary>
        /// 删除数据，返回删除值
        /// </summary>
        public async Task<int> Delete(T entity)
        {
            return await _Table.DeleteAsync(entity);
        }

    }
}
