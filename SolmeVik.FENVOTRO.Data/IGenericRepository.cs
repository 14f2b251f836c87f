using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Threading.Tasks;

namespace SolmeVik.FENVOTRO.Data
{
    public interface IGenericRepository<T> where T : class, new()
    {
        Task<List<T>> GetAll();

        /// <summary>
        /// Returns a single T matching the predicate, not a list.
        /// </summary>
        Task<T> Where(Expression<Func<T, bool>> predicate);

        Task<int> Insert(T entity);

        Task<int> Update(T entity);

        Task<int> Delete(T entity);
    }
}
