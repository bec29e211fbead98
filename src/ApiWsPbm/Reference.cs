#pragma warning disable 1591

namespace DalreBex.ApiWsPbm {
    using System;
    using System.Web.Services;
    using System.Diagnostics;
    using System.Web.Services.Protocols;
    using System.Xml.Serialization;
    using System.ComponentModel;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class ProdAutorizacao {
        
        private string codigoField;
        
        private string eanField;
        
        private string descricaoField;
        
        private int quantidadeField;
        
        private int quantAutField;
        
        private int quantPrescField;
        
        private decimal valorBaseField;
        
        private decimal valorSubsField;
        
        private decimal valorLiqField;
        
        private decimal precoFPField;
        
        private decimal pMaximoField;
        
        private string mensagemField;
        
        private string loteField;
        
        private decimal totalField;
        
        private decimal descontoField;
        
        private string unField;
        
        private int quantEmbField;
        
        private int quantTotalField;
        
        private bool controladoField;
        
        private int codVendedorField;
        
        private int tipoPrecoField;
        
        private decimal precoCadField;

        private int codPrecificacaoField;

        private long numPrevendaField;

        /// <remarks/>
        public string Codigo {
            get {
                return this.codigoField;
            }
            set {
                this.codigoField = value;
            }
        }

        /// <remarks/>
        public string Ean {
            get {
                return this.eanField;
            }
            set {
                this.eanField = value;
            }
        }
        
        /// <remarks/>
        public string Descricao {
            get {
                return this.descricaoField;
            }
            set {
                this.descricaoField = value;
            }
        }
        
        /// <remarks/>
        public int Quantidade {
            get {
                return this.quantidadeField;
            }
            set {
                this.quantidadeField = value;
            }
        }
        
        /// <remarks/>
        public int QuantAut {
            get {
                return this.quantAutField;
            }
            set {
                this.quantAutField = value;
            }
        }
        
        /// <remarks/>
        public int QuantPresc {
            get {
                return this.quantPrescField;
            }
            set {
                this.quantPrescField = value;
            }
        }
        
        /// <remarks/>
        public decimal ValorBase {
            get {
                return this.valorBaseField;
            }
            set {
                this.valorBaseField = value;
            }
        }
        
        /// <remarks/>
        public decimal ValorSubs {
            get {
                return this.valorSubsField;
            }
            set {
                this.valorSubsField = value;
            }
        }
        
        /// <remarks/>
        public decimal ValorLiq {
            get {
                return this.valorLiqField;
            }
            set {
                this.valorLiqField = value;
            }
        }
        
        /// <remarks/>
        public decimal PrecoFP {
            get {
                return this.precoFPField;
            }
            set {
                this.precoFPField = value;
            }
        }
        
        /// <remarks/>
        public decimal PMaximo {
            get {
                return this.pMaximoField;
            }
            set {
                this.pMaximoField = value;
            }
        }
        
        /// <remarks/>
        public string Mensagem {
            get {
                return this.mensagemField;
            }
            set {
                this.mensagemField = value;
            }
        }
        
        /// <remarks/>
        public string Lote {
            get {
                return this.loteField;
            }
            set {
                this.loteField = value;
            }
        }
        
        /// <remarks/>
        public decimal Total {
            get {
                return this.totalField;
            }
            set {
                this.totalField = value;
            }
        }
        
        /// <remarks/>
        public decimal Desconto {
            get {
                return this.descontoField;
            }
            set {
                this.descontoField = value;
            }
        }
        
        /// <remarks/>
        public string UN {
            get {
                return this.unField;
            }
            set {
                this.unField = value;
            }
        }
        
        /// <remarks/>
        public int QuantEmb {
            get {
                return this.quantEmbField;
            }
            set {
                this.quantEmbField = value;
            }
        }
        
        /// <remarks/>
        public int QuantTotal {
            get {
                return this.quantTotalField;
            }
            set {
                this.quantTotalField = value;
            }
        }
        
        /// <remarks/>
        public bool Controlado {
            get {
                return this.controladoField;
            }
            set {
                this.controladoField = value;
            }
        }
        
        /// <remarks/>
        public int CodVendedor {
            get {
                return this.codVendedorField;
            }
            set {
                this.codVendedorField = value;
            }
        }
        
        /// <remarks/>
        public int TipoPreco {
            get {
                return this.tipoPrecoField;
            }
            set {
                this.tipoPrecoField = value;
            }
        }
        
        /// <remarks/>
        public decimal PrecoCad {
            get {
                return this.precoCadField;
            }
            set {
                this.precoCadField = value;
            }
        }

        /// <remarks/>
        public int CodPrecificacao {
            get {
                return this.codPrecificacaoField;
            }
            set {
                this.codPrecificacaoField = value;
            }
        }

        /// <remarks/>
        public long NumPrevenda {
            get {
                return this.numPrevendaField;
            }
            set {
                this.numPrevendaField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosFechamento {
        
        private long numPrevendaField;
        
        private int codLojaField;
        
        private int codFormaPagtoField;
        
        private string descricaoField;
        
        private decimal valorField;

        /// <remarks/>
        public long NumPrevenda {
            get {
                return this.numPrevendaField;
            }
            set {
                this.numPrevendaField = value;
            }
        }
        
        /// <remarks/>
        public int CodLoja {
            get {
                return this.codLojaField;
            }
            set {
                this.codLojaField = value;
            }
        }
        
        /// <remarks/>
        public int CodFormaPagto {
            get {
                return this.codFormaPagtoField;
            }
            set {
                this.codFormaPagtoField = value;
            }
        }
        
        /// <remarks/>
        public string Descricao {
            get {
                return this.descricaoField;
            }
            set {
                this.descricaoField = value;
            }
        }
        
        /// <remarks/>
        public decimal Valor {
            get {
                return this.valorField;
            }
            set {
                this.valorField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosDevolucao {
        
        private long numPrevendaField;
        
        private int codLojaField;
        
        private int codVendedorField;
        
        private bool isDevolucaoField;
        
        private decimal valorField;

        /// <remarks/>
        public long NumPrevenda {
            get {
                return this.numPrevendaField;
            }
            set {
                this.numPrevendaField = value;
            }
        }
        
        /// <remarks/>
        public int CodLoja {
            get {
                return this.codLojaField;
            }
            set {
                this.codLojaField = value;
            }
        }
        
        /// <remarks/>
        public int CodVendedor {
            get {
                return this.codVendedorField;
            }
            set {
                this.codVendedorField = value;
            }
        }
        
        /// <remarks/>
        public bool IsDevolucao {
            get {
                return this.isDevolucaoField;
            }
            set {
                this.isDevolucaoField = value;
            }
        }
        
        /// <remarks/>
        public decimal Valor {
            get {
                return this.valorField;
            }
            set {
                this.valorField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class DadosEntrega {
        
        private long numPrevendaField;
        
        private int codLojaField;
        
        private string contatoField;
        
        private string telefoneField;
        
        private string enderecoField;
        
        private string bairroField;
        
        private int cidadeField;
        
        private int codFormaPagtoField;
        
        private decimal taxaEntregaField;
        
        private decimal trocoPField;
        
        private bool trocadoField;

        /// <remarks/>
        public long NumPrevenda {
            get {
                return this.numPrevendaField;
            }
            set {
                this.numPrevendaField = value;
            }
        }
        
        /// <remarks/>
        public int CodLoja {
            get {
                return this.codLojaField;
            }
            set {
                this.codLojaField = value;
            }
        }
        
        /// <remarks/>
        public string Contato {
            get {
                return this.contatoField;
            }
            set {
                this.contatoField = value;
            }
        }
        
        /// <remarks/>
        public string Telefone {
            get {
                return this.telefoneField;
            }
            set {
                this.telefoneField = value;
            }
        }
        
        /// <remarks/>
        public string Endereco {
            get {
                return this.enderecoField;
            }
            set {
                this.enderecoField = value;
            }
        }
        
        /// <remarks/>
        public string Bairro {
            get {
                return this.bairroField;
            }
            set {
                this.bairroField = value;
            }
        }
        
        /// <remarks/>
        public int Cidade {
            get {
                return this.cidadeField;
            }
            set {
                this.cidadeField = value;
            }
        }
        
        /// <remarks/>
        public int CodFormaPagto {
            get {
                return this.codFormaPagtoField;
            }
            set {
                this.codFormaPagtoField = value;
            }
        }
        
        /// <remarks/>
        public decimal TaxaEntrega {
            get {
                return this.taxaEntregaField;
            }
            set {
                this.taxaEntregaField = value;
            }
        }
        
        /// <remarks/>
        public decimal TrocoP {
            get {
                return this.trocoPField;
            }
            set {
                this.trocoPField = value;
            }
        }
        
        /// <remarks/>
        public bool Trocado {
            get {
                return this.trocadoField;
            }
            set {
                this.trocadoField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.4084.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public partial class Convenio {
        
        private string codigoField;
        
        private string descricaoField;
        
        private string senhaField;
        
        private byte tipoField;
        
        private byte exigeAutField;

        private int tipoPrcField;

        /// <remarks/>
        public string Codigo {
            get {
                return this.codigoField;
            }
            set {
                this.codigoField = value;
            }
        }
        
        /// <remarks/>
        public string Descricao {
            get {
                return this.descricaoField;
            }
            set {
                this.descricaoField = value;
            }
        }
        
        /// <remarks/>
        public string Senha {
            get {
                return this.senhaField;
            }
            set {
                this.senhaField = value;
            }
        }
        
        /// <remarks/>
        public byte Tipo {
            get {
                return this.tipoField;
            }
            set {
                this.tipoField = value;
            }
        }
        
        /// <remarks/>
        public byte ExigeAut {
            get {
                return this.exigeAutField;
            }
            set {
                this.exigeAutField = value;
            }
        }

        /// <remarks/>
        public int TipoPrc {
            get {
                return this.tipoPrcField;
            }
            set {
                this.tipoPrcField = value;
            }
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.8.4084.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="Service1Soap", Namespace="http://tempuri.org/")]
    public partial class Service1 : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        /// <remarks/>
        public Service1() {
            this.Url = global::DalreBex.Properties.Settings.Default.DalreBex_ApiWsPbm_Service1;
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/ConnectionString", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public string ConnectionString() {
            object[] results = this.Invoke("ConnectionString", new object[0]);
            return ((string)(results[0]));
        }
    }
}

#pragma warning restore 1591
