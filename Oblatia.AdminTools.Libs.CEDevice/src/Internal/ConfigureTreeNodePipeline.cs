using Oblatia.AdminTools.DataModel;

namespace Oblatia.AdminTools.Libs.CEDevice.Internal;
/// <summary>
/// Делегат конфигурирования узла дерева
/// </summary>
internal delegate TreeNode ConfigureTreeNodeDelegate(CEDeviceConfiguration configuration, TreeNode node);
/// <summary>
/// Делегат конвеера конфигурирования
/// </summary>
internal delegate TreeNode ConfigureTreeNodePipeline(CEDeviceConfiguration configuration, TreeNode node, ConfigureTreeNodeDelegate next);
