using System.Drawing;

namespace BeldeLix.Console.Modules
{
    /// <summary>
    /// Interface pour les modules .NET
    /// </summary>
    public interface IModule
    {
        /// <summary>
        /// Calls run through ModuleInit, ModuleLoad, ModuleUnload, then ModuleTerminate.
        /// </summary>
        string SelectedIdName { get; set; }

        /// <summary>
        ///	Icon permettant de représenter le module dans la barre de lancement rapides 
        /// </summary>
        Icon ModuleIcon { get; }

        /// <summary>
        ///	Position du module dans la barre de lancement rapide 
        /// </summary>
        int Position { get; }

        /// <summary>
        ///	Nom du module 
        /// </summary>
        string ModuleName { get; }

        /// <summary>
        ///	Texte descriptif du module 
        /// </summary>
        string ModuleText { get; }

        /// <summary>
        ///	Ensemble des entrées de menu du module 
        /// </summary>
        IMenuEntry[] ModuleMenu { get; }

        /// <summary>
        ///	Ensemble des boutons de barre d'outils du module 
        /// </summary>
        IToolBarButton[] ModuleToolBar { get; }

        /// <summary>
        ///	Panel de la partie gauche du module 
        /// </summary>
        IModuleScopePane ModuleScopePane { get; }

        /// <summary>
        /// Methode d'initialisation du module
        /// </summary>
        bool ModuleInit(IConsole pConsole);

        /// <summary>
        ///	Methode de chargement du module 
        /// </summary>
        bool ModuleLoad();

        /// <summary>
        ///	Methode de déchargement du module 
        /// </summary>
        bool ModuleUnload();

        /// <summary>
        ///	Methode de désactivation du module 
        /// </summary>
        bool ModuleTerminate();

        /// <summary>
        ///	Methode de demande d'information sur le module 
        /// </summary>
        void ModuleAbout();
    }
}
