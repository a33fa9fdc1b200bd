/*
 * Request body for saving an entity: Build copies only the Entity of a view row and leaves its
 * ForeignData labels behind.
 */
using com.evrivo.lib.parametrages.Commons.ViewDatas;

namespace com.evrivo.lib.parametrages.Commons.DataObjects
{
    public class ParametersFormData<TEntity>
    {
        public TEntity Entity { get; set; }

        public static ParametersFormData<TEntity> Build(ParameterEntityData<TEntity> data)
        {
            return new ParametersFormData<TEntity> { Entity = data.Entity };
        }
    }
}
