// Stand-in for the server's implementation of Common.sec.IViewDefinitionService (not in this code):
// view definitions with their items.
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using Common.sec;
using Common.sec.DTO;
using WcfUtils;

namespace SecurityServer
{
    class ViewDefinitionService : StandInService, IViewDefinitionService
    {
        public ViewDefinitionDTO Read(ViewDefinitionDTO viewDefinitionDTO, ServiceContext context) => Do(() => Find(viewDefinitionDTO));

        static ViewDefinitionDTO Find(ViewDefinitionDTO viewDefinitionDTO)
        {
            var found = S.ViewDefinitions.FirstOrDefault(v => v.ID == viewDefinitionDTO.ID);
            if (found == null) throw new FaultException("No view definition " + viewDefinitionDTO.ID);
            return found;
        }

        public ViewDefinitionDTO ReadByName(string viewName, string _namespace, ServiceContext context) =>
            Do(() => S.ViewDefinitions.FirstOrDefault(v => v.Name == viewName && v.Namespace == _namespace));

        public ViewDefinitionContainer List(ServiceContext context) =>
            Do(() => new ViewDefinitionContainer { ViewDefinitionDTOLst = S.ViewDefinitions.ToList() });

        public long Create(ViewDefinitionDTO viewDefinitionDTO, ServiceContext context) => Do(() =>
        {
            if (S.ViewDefinitions.Any(v => v.Name == viewDefinitionDTO.Name && v.Namespace == viewDefinitionDTO.Namespace))
                throw new FaultException("The view definition " + viewDefinitionDTO.Name + " already exists");
            viewDefinitionDTO.ID = S.NextId();
            Items(viewDefinitionDTO);
            S.ViewDefinitions.Add(viewDefinitionDTO);
            return viewDefinitionDTO.ID;
        });

        /// <summary>Gives each new item of the definition its ID and its definition's.</summary>
        static void Items(ViewDefinitionDTO viewDefinition)
        {
            viewDefinition.ViewItems = viewDefinition.ViewItems ?? new List<ViewItemDTO>();
            foreach (var item in viewDefinition.ViewItems)
            {
                if (item.ID == 0) item.ID = S.NextId();
                item.ViewDefinitionId = viewDefinition.ID;
            }
        }

        public void Delete(ViewDefinitionContainer container, ServiceContext context) => Do(() =>
        {
            foreach (var viewDefinition in container.ViewDefinitionDTOLst)
                S.ViewDefinitions.RemoveAll(v => v.ID == viewDefinition.ID);
        });

        public void Update(ServiceContext context, ViewDefinitionDTO viewDefinitionDTO, params string[] properties) => Do(() =>
        {
            var found = Find(viewDefinitionDTO);
            Store.Copy(viewDefinitionDTO, found, properties);
            Items(found);
        });
    }
}
